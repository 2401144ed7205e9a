/*
 * On start, turns the non-zero entries of the selected-heroes array into prefab indices. It then
 * spawns one buy button per entry, in order, at the matching slot of arrLocalTower, parented to
 * this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerLabelBuy : MonoBehaviour {
	public GameObject[] arrSelectTower;
	private List<int> listArrSelect = new List<int>();
	public int type;
	public GameObject[] arrLocalTower;
	// Use this for initialization
	void Start () {


		for(int i=0; i< SelectMapController.arrSelectHeroes.Length;i++)
		{
			if(SelectMapController.arrSelectHeroes[i]!=0)
			{
				// Indices below 10 shift down by one and the rest by two. Entry 3 uses
				// arrSelectTower[2] and entry 11 uses arrSelectTower[9].
				if(i<10)
				{
					listArrSelect.Add(i-1);
				}else listArrSelect.Add(i-2);
			}
		}
		
		for(int i=0; i<listArrSelect.Count;i++)
		{
			// The n-th selected hero goes to slot n, so arrLocalTower needs at least as many slots
			// as there are selected heroes.
			GameObject buyButton = Instantiate(arrSelectTower[listArrSelect[i]], arrLocalTower[i].transform.position, arrLocalTower[i].transform.rotation);
			buyButton.transform.parent = gameObject.transform;
		}
		switch(type)
		{
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		default:
			break;
		}
	}


	// Update is called once per frame
	void Update () {
	
	}
}
