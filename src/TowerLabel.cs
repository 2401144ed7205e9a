/*
 * Shows the one label that matches a type and hides every other one. It places that label beside a
 * screen position so it stays on screen, then moves this object to that position.
 */
using UnityEngine;
public class TowerLabel : MonoBehaviour {

	public GameObject[] labels;
	public int type;
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// type is one-based, so type 1 shows labels[0], and a type of 0 or above labels.Length hides
	/// all labels. Above y 200 the label goes below (-70), otherwise above (70). Past x ±380 it
	/// shifts 95 toward the centre, so pos (400, 250) gives (-95, -70).
	/// </summary>
	public void VisibleLabel(Vector3 pos, int type){    
		for(int i=0;i<labels.Length;i++)
		{
			if(i==type-1)
			{
				if(pos.y>200)
				{
					if(pos.x <-380 || pos.x >380)
					{
						if(pos.x <-380 ) 
						{
							labels[i].transform.localPosition = new Vector3(95, -70, 0);
                        }
						else if (pos.x >380 ) 
						{
							labels[i].transform.localPosition = new Vector3(-95, -70, 0);
                        }
					}else 
					{
						labels[i].transform.localPosition = new Vector3(0, -70, 0);
					}
				}else
				{
					if(pos.x <-380 || pos.x >380)
					{
						if(pos.x <-380 ) 
						{
							labels[i].transform.localPosition = new Vector3(95, 70, 0);
						}
						else if (pos.x >380 ) 
						{
							labels[i].transform.localPosition = new Vector3(-95, 70, 0);
						}
					}else 
					{
						labels[i].transform.localPosition = new Vector3(0, 70, 0);
					}
				}
				labels[i].SetActive(true);
			}else 
			{
				labels[i].SetActive(false);
			}
		}

		transform.position = pos;
		
	}

}
