/*
 * Runs a paid spin over twelve slots. OnClickDraw takes 10000 gold, ResetLucky picks a step count,
 * and draw schedules itself again, moving one slot per call and slowing down in the last quarter
 * of the steps. While the spin runs, Update moves the light toward the current slot and greys out
 * and disables the play button. One second after the last step, DrawComplete pays the reward for
 * the landing slot and sets isComplete so Update turns the button back on.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class SlotMachineController : MonoBehaviour {
		public Transform[] arrSlot;		
		public GameObject slot_light;
		private bool isDraw;
		private int index;
		private int luckyNumber;
		private int number;
		public GameObject btnPlay;
		public GameObject Shop;
		private bool isComplete;
		// Use this for initialization
		void Start () {		
				
		}
		
		// Update is called once per frame
		void Update () {
			if(isDraw)
			{
			// The light glides toward the slot that draw last chose, at up to 1000 units per
			// second.
			slot_light.transform.position=Vector3.MoveTowards(slot_light.transform.position, arrSlot[index].position, Time.deltaTime*1000);
			btnPlay.GetComponent<tk2dSprite> ().color = new Color (0.5f,0.5f,0.5f,1f);
			// With the collider off, no new spin can start while isDraw is true.
			btnPlay.GetComponent<BoxCollider> ().enabled = false;
			}else if (isComplete) {
				btnPlay.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
				btnPlay.GetComponent<BoxCollider> ().enabled = true;
			}
		}
		
		void OnEnable() {
			
		}
		void OnDisable() {
		
		}
		public void CloseSlotMachine()
		{
			gameObject.SetActive(false);
		}
		
		public void OnClickDraw()
		{
			// Without enough gold, no spin starts and the shop opens.
			if(SaveLocalGame._goldGame >= 10000)
			{
				SaveLocalGame._goldGame -= 10000;
				isDraw = true;
			
				ResetLucky();
				Invoke("draw",0f);
			}else
			{
				Shop.SetActive(true);
			}
		}
		private void ResetLucky()
		{
			isComplete = false;
			slot_light.transform.position=arrSlot[0].position;
			// luckyNumber is 30 to 119, and the light ends on slot luckyNumber % 12, which pays
			// case luckyNumber % 12 + 1. A multiple of 3 lands on case 1, 4, 7 or 10, the tower
			// rewards. For about nine spins in ten such a value is moved by +1 (one chance in
			// three) or -1, which makes those rewards rarer.
			luckyNumber = UnityEngine.Random.Range(30, 120);
			float _rate = UnityEngine.Random.value;
			if((_rate > 0.1f && luckyNumber % 3 == 0) )
			{
				int _rate2 = UnityEngine.Random.Range(0, 3);
				if(_rate2 == 0)
				{
					luckyNumber += 1;
				}else
				{
					luckyNumber -= 1;
				}
			}
			// Both start at 11, so the first step wraps index to slot 0. number counts steps up to
			// luckyNumber.
			index = 11;
			number = 11;
		}
		//Draw
		private void draw()
		{
			if(number < luckyNumber)
			{
				index++;number++;
				if(index == 12){index = 0;}
				// In the last quarter of the steps the delay grows with number: at number 100 it
				// is 0.1 + 100 / 500 = 0.3 seconds.
				if(number > 3*luckyNumber/4)
				{					
					Invoke("draw",0.1f+number/500f);
				}else
				{
					Invoke("draw",0.1f);
				}
			}else 
			{
				isDraw = false;
				CancelInvoke("draw");
				StartCoroutine(DrawComplete());
			}
		}
		
		IEnumerator DrawComplete() 
		{                
			yield return new WaitForSeconds(1f);
			// The slot index is shifted by one, so slot 0 pays case 1 and slot 11 pays case 12.
			CheckReward(index+1);
			isComplete = true;		
		}
		private void CheckReward(int _index)
		{
			switch(_index)
			{
			case 0:
				SaveLocalGame._goldGame += 20000;
				
				break;
			case 1:
				// Each tower reward raises its tower level only while the level is below the cap
				// of 6.
				if (SaveLocalGame.arrTowerLevel[5]<6)
				{
					SaveLocalGame.arrTowerLevel[5]++;
				}
				
				break;
			case 2:
				SaveLocalGame._gemGame+=1;
				break;
			case 3:
				SaveLocalGame._goldGame += 2000;
				break;
			case 4:
				if(SaveLocalGame.arrTowerLevel[7]<6)
				{
					SaveLocalGame.arrTowerLevel[7]++;
				}
				break;
			case 5:
				SaveLocalGame._gemGame+=10;
				break;
			case 6:
				SaveLocalGame._goldGame += 10000;
				break;
			case 7:
				if(SaveLocalGame.arrTowerLevel[6]<6)
				{
					SaveLocalGame.arrTowerLevel[6]++;
				}
				break;
			case 8:
				SaveLocalGame._gemGame+=5;
				break;
			case 9:	
				SaveLocalGame._goldGame += 5000;
				break;
			case 10:
				if(SaveLocalGame.arrTowerLevel[4]<6)
				{
					SaveLocalGame.arrTowerLevel[4]++;
				}
				break;
			case 11:
				SaveLocalGame._gemGame+=2;
				break;
			case 12:
				SaveLocalGame._goldGame += 20000;
				break;
				
			}
			
		}
		
	}
