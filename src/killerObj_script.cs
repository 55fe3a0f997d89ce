/*
 * Drives one hazard tile on a grid board, as spikes or fire, plus its removal in the level editor.
 * In the editor, a click either asks main to create an item of myType, when the tile sits at one
 * of two palette x positions, or deletes the tile from main's map, mapObj and hazard lists. During
 * play, duriLoop and fireLoop are handled as invoked methods, since both are cancelled by name.
 * They, and the 0.3 s polls they start, test whether the swine is within 100 units on both axes;
 * if so, they run the shared lose sequence on main and on every wolf. Grid cells come from world
 * positions as |(x + xLatarNow)/128| for the column and |(y - yLatarNow)/128| for the row.
 */
using UnityEngine;
using System.Collections;

public class killerObj_script : MonoBehaviour {

	/// <summary>
	/// Controller's Main_Script, looked up in Start, so every other method needs Start to have run
	/// first.
	/// </summary>
	Main_Script main;
	/// <summary>
	/// Item type passed to main.createItem when this tile is clicked in the palette.
	/// </summary>
	public int myType;
	/// <summary>
	/// Grid column of saveWaitingItem, compared with a fan's koorFanX or used as the scan target in
	/// duriTurun.
	/// </summary>
	public int saveX;
	/// <summary>
	/// Grid row of saveWaitingItem, compared with a fan's koorFanY or used as the scan target in
	/// duriTurun.
	/// </summary>
	public int saveY;
	/// <summary>
	/// Compared against fan_script.arahFan; the values checked are "atas", "bawah", "kiri" and
	/// "kanan".
	/// </summary>
	public string moveDirection;
	/// <summary>
	/// Item that duriTurun hands to a matching fan after the spikes retract; it is only acted on if
	/// mapObj still holds it at (saveY, saveX).
	/// </summary>
	public GameObject saveWaitingItem;
	/// <summary>
	/// Child buttons of a box being melted; only index 1 is used, and it gets hidden.
	/// </summary>
	UIButtonMaxi[] arr;
	/// <summary>
	/// Grid cell under the fire, cached by fireLoop and reused by each cekSwinePos2 tick.
	/// </summary>
	int fireX,fireY;
	/// <summary>
	/// Set once the fire has melted an ice box; it stops fireLoop from starting the cekSwinePos2
	/// poll.
	/// </summary>
	bool melting = false;

	void Start () {
		// Also reached during play, because every later method reads main.
		main = GameObject.Find("Controller").GetComponent<Main_Script>();
		// The click delegate is wired only in the editor, so klikObs never runs during play.
		if(main.onLevelEditor){
			gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate( klikObs );
		}
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Editor click handler, active only when no play, rotate or patrol mode is on.
	/// </summary>
	void klikObs( IUIObject obj ) {
		if(main.onLevelEditor){
			if(!main.startPlay && !main.modeRotate && !main.modePatroli){
				// A rounded x of -925 or 785 marks a palette copy, so the click creates an item
				// instead of deleting anything.
				if(Mathf.Round(gameObject.transform.position.x) == -925 
				|| Mathf.Round(gameObject.transform.position.x) == 785){
					main.createItem(myType);
				} else {
					// Example: y = -256 with yLatarNow = 0 gives row |-256/128| = 2.
					main.getBaris = (int) Mathf.Abs((gameObject.transform.position.y - main.yLatarNow)/128);
					main.getKolom = (int) Mathf.Abs((gameObject.transform.position.x + main.xLatarNow)/128);
					// Clears the cell in both grids so the board no longer sees a hazard there
					// before the object is destroyed.
					main.map[main.getBaris,main.getKolom] = 0;
					main.mapObj[main.getBaris,main.getKolom] = null;
					
					// The tile may be listed as spikes, fire or hole, so each list is searched for
					// this object.
					for(int k = 0; k < main.duri.Count; k++){
						if(main.duri[k].gameObject == this.gameObject){
							main.duri.RemoveAt(k);
						}
					}
					
					for(int k = 0; k < main.fire.Count; k++){
						if(main.fire[k].gameObject == this.gameObject){
							main.fire.RemoveAt(k);
						}
					}

					for(int k = 0; k < main.holeInGame.Count; k++){
						if(main.holeInGame[k].gameObject == this.gameObject){
							main.holeInGame.RemoveAt(k);
						}
					}
					
					Destroy(this.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a hazard type to a flag on main: 4 sets foundFire, 5 and 10 set dead, and 6 sets
	/// foundThorn. Any other type changes nothing.
	/// </summary>
	public void dangerous(int type){
		if(type == 4){
			main.foundFire = true;
		} else if(type == 5){
			main.dead = true;
		} else if(type == 6){
			main.foundThorn = true;
		} else if(type == 10){
			main.dead = true;
		}
	}

	/// <summary>
	/// Spike cycle: plays the sound and shows frame 1, the raised spikes. If the swine is inside
	/// the ±100 box and not transporting, it loses at once. Otherwise cekSwinePos1 polls every 0.3
	/// s, and duriTurun lowers the spikes after 3 s.
	/// </summary>
	void duriLoop(){
		if(!main.lose){
			main.SC.playDuri();
			this.gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(1);
			if(main.swine.transform.position.x > this.gameObject.transform.position.x-100 && 
				main.swine.transform.position.x < this.gameObject.transform.position.x+100){
				if(main.swine.transform.position.y < this.gameObject.transform.position.y+100 && 
					main.swine.transform.position.y > this.gameObject.transform.position.y-100 && 
					!main.isTransporting){
					// Stops further spike cycles once the level is lost.
					CancelInvoke("duriLoop");
					float xnya, ynya;
					xnya = main.swine.transform.position.x;
					ynya = main.swine.transform.position.y;
					// These flags on main are set before any animation is touched, so other checks
					// that read main.lose stop acting on this level.
					main.lose = true;
					main.blhKlik = false;
					main.blhGerak = false;
					main.stopcek = true;
					main.next = true;
					// The position is saved beforehand and written back after End, so the swine
					// stays where it was hit instead of snapping to where its move animation would
					// have ended.
					if(main.animSwine != null){
						main.animSwine.End();
					}
					main.swine.transform.position = new Vector3(xnya,ynya,main.swine.transform.position.z);
					// levelFailed runs when the "gagal" animation finishes.
					main.swine.SetAnimCompleteDelegate(main.levelFailed);
					main.swine.playAnimCode("gagal");
					main.UIcam.transform.position = new Vector3(-3000,0,0);
					main.SC.playTeriak();
					SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[16]);
					// Each wolf with a running move is frozen the same way: coroutines stopped,
					// patrol and return flags cleared, animation ended, and position restored to
					// where it stood.
					for(int k = 0; k < main.wolfInGame.Count; k++){
						if(main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf != null){
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().blhPatroli = false;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().balikPos = false;
							float xxnya,yynya;
							xxnya = main.wolfInGame[k].transform.position.x;
							yynya = main.wolfInGame[k].transform.position.y;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf.End();
							main.wolfInGame[k].transform.position = new Vector3(xxnya,yynya,main.wolfInGame[k].transform.position.z);
							main.wolfInGame[k].gotoAndStop(0);
						}
					}
					
					// Stops coroutines running on main, not on this component.
					main.StopAllCoroutines();
				} else {
					// Cancelling first keeps a repeated duriLoop from stacking a second 0.3 s
					// poll.
					CancelInvoke("cekSwinePos1");
					InvokeRepeating("cekSwinePos1", 0f, 0.3f);
					// Unity's overloaded equality makes this false for a destroyed component, so
					// no coroutine is started on a deleted tile.
					if(this != null)
						StartCoroutine(duriTurun());
				}
			} else {
				CancelInvoke("cekSwinePos1");
				InvokeRepeating("cekSwinePos1", 0f, 0.3f);
				if(this != null)
					StartCoroutine(duriTurun());
			}
		}
	}

	/// <summary>
	/// Repeated spike check while the spikes are up, with the same ±100 box and lose sequence as
	/// duriLoop. It does nothing once main.lose is set, and duriTurun cancels it.
	/// </summary>
	void cekSwinePos1(){
		if(!main.lose){
			if(main.swine.transform.position.x > this.gameObject.transform.position.x-100 && 
				main.swine.transform.position.x < this.gameObject.transform.position.x+100){
				if(main.swine.transform.position.y < this.gameObject.transform.position.y+100 && 
					main.swine.transform.position.y > this.gameObject.transform.position.y-100 && 
					!main.isTransporting){
					CancelInvoke("duriLoop");
					CancelInvoke("cekSwinePos1");
					float xnya, ynya;
					xnya = main.swine.transform.position.x;
					ynya = main.swine.transform.position.y;
					main.lose = true;
					main.blhKlik = false;
					main.blhGerak = false;
					main.stopcek = true;
					main.next = true;
					if(main.animSwine != null){
						main.animSwine.End();
					}
					main.swine.transform.position = new Vector3(xnya,ynya,main.swine.transform.position.z);
					main.swine.SetAnimCompleteDelegate(main.levelFailed);
					main.swine.playAnimCode("gagal");
					main.UIcam.transform.position = new Vector3(-3000,0,0);
					main.SC.playTeriak();
					SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[16]);
					for(int k = 0; k < main.wolfInGame.Count; k++){
						if(main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf != null){
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().blhPatroli = false;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().balikPos = false;
							float xxnya,yynya;
							xxnya = main.wolfInGame[k].transform.position.x;
							yynya = main.wolfInGame[k].transform.position.y;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf.End();
							main.wolfInGame[k].transform.position = new Vector3(xxnya,yynya,main.wolfInGame[k].transform.position.z);
							main.wolfInGame[k].gotoAndStop(0);
						}
					}
					
					main.StopAllCoroutines();
				}
			}
		}
	}

	/// <summary>
	/// After 3 s the spikes drop to frame 0 and polling stops. If a fan points the same way as
	/// moveDirection and lines up with the saved item, the code scans from that fan's side of the
	/// grid toward the item. The item is blown only if no blocking cell comes first.
	/// </summary>
	IEnumerator duriTurun(){
		yield return new WaitForSeconds(3f);
		CancelInvoke("cekSwinePos1");
		this.gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
		if(main.fanInGame.Count > 0){
			if(saveWaitingItem != null){
				for(int i = 0; i < main.fanInGame.Count; i++){
					fan_script fan = main.fanInGame[i].gameObject.GetComponent<fan_script>();
					if(fan.arahFan == moveDirection){
						// Vertical fans need a matching column; horizontal fans, handled below,
						// need a matching row.
						if(moveDirection == "atas" || moveDirection == "bawah"){
							print(fan.koorFanX + " - " + saveX);
							if(fan.koorFanX == saveX){
								if(fan.arahFan == "atas"){
									// Scans from the row l-1 end down to row 1; row 0 is never
									// visited.
									for(int k = main.l-1; k > 0; k--){
										if(saveY == k){
											// The item is acted on only if it still occupies its
											// saved cell.
											if(main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem){
												// Cell value 3 takes the other path, a zero-timing
												// move to the item's own position whose completion
												// runs box_script.cekIceMove.
												if(main.map[saveY, saveX] != 3){
													fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
												} else {
													saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do (saveWaitingItem, EZAnimation.ANIM_MODE.To, 
													new Vector3 (saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), 
													EZAnimation.linear, 0f, 0f, 
													null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
												}
											}
											break;
										}else if(main.map[k, saveX] == -18 || (main.mapObj[k, saveX] != null && main.map[k, saveX] != 4 && main.map[k, saveX] != 6)){
											print("terhalang");
											break;
										}
									}
								} else if (fan.arahFan == "bawah"){
									// Scans from row 0 upward, stopping before row l-1.
									for(int k = 0; k < main.l-1; k++){
										if(saveY == k){
											if(main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem){
												if(main.map[saveY, saveX] != 3){
													fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
												} else {
													saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do (saveWaitingItem, EZAnimation.ANIM_MODE.To, 
													new Vector3 (saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), 
													EZAnimation.linear, 0f, 0f, 
													null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
												}
											}
											break;
										} else if(main.map[k, saveX] == -18 || (main.mapObj[k, saveX] != null && main.map[k, saveX] != 4 && main.map[k, saveX] != 6)){
											print("terhalang");
											break;
										}
									}
								}
								// Only the first fan with matching direction and column is
								// processed.
								break;
							}
						} else if (moveDirection == "kiri" || moveDirection == "kanan"){
							print(fan.koorFanY + " - " + saveY);
							if(fan.koorFanY == saveY){
								if(fan.arahFan == "kiri"){
									print("kekiri");
									// Scans from column p-1 down to column 1, the mirror of the
									// "atas" case.
									for(int k = main.p-1; k > 0; k--){
										print("saveX: " + saveX);
										print("j: " + k);
										if(saveX == k){
											if(main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem){
												if(main.map[saveY, saveX] != 3){
													fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
												} else {
													saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do (saveWaitingItem, EZAnimation.ANIM_MODE.To, 
													new Vector3 (saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), 
													EZAnimation.linear, 0f, 0f, 
													null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
												}
											}
											break;
										} else {
											print(main.map[saveY, k]);
											print(main.mapObj[saveY, k]);
											if(main.map[saveY, k] == -18 || (main.mapObj[saveY, k] != null && main.map[saveY, k] != 4 && main.map[saveY, k] != 6)){
												print("terhalang");
												break;
											}
										}
									}
								} else if (fan.arahFan == "kanan"){
									// Scans from column 0 upward to p-2.
									for(int k = 0; k < main.p-1; k++){
										if(saveX == k){
											if(main.mapObj[saveY, saveX] != null && main.mapObj[saveY, saveX] == saveWaitingItem){
												if(main.map[saveY, saveX] != 3){
													fan.blowItem(saveWaitingItem, saveY, saveX, saveWaitingItem.GetComponent<box_script>().myType);
												} else {
													saveWaitingItem.GetComponent<box_script>().animIce = AnimatePosition.Do (saveWaitingItem, EZAnimation.ANIM_MODE.To, 
													new Vector3 (saveWaitingItem.transform.position.x, saveWaitingItem.transform.position.y, saveWaitingItem.transform.position.z), 
													EZAnimation.linear, 0f, 0f, 
													null, saveWaitingItem.GetComponent<box_script>().cekIceMove);
												}
											}
											break;
										} else if(main.map[saveY, k] == -18 || (main.mapObj[saveY, k] != null && main.map[saveY, k] != 4 && main.map[saveY, k] != 6)){
											print("terhalang");
											break;
										}
									}
								}
								// Only the first fan with matching direction and row is processed.
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fire cycle: plays "fireOn", with burning chained to loop "fire1", then works out the grid
	/// cell under the fire. An ice box (cell 3) within ±100 is melted, and the cell becomes this
	/// fire (value 4). A swine in range loses with "terpanggang". Otherwise, unless something was
	/// melted, cekSwinePos2 polls every 0.3 s.
	/// </summary>
	void fireLoop(){
		melting = false;
		// Cancels any pending invoke of this method.
		CancelInvoke("fireLoop");
		this.gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(burning);
		this.gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOn");
		// Example: x = 384 with xLatarNow = 0 gives column 3. These cached values are what
		// cekSwinePos2 reads later.
		fireX = (int) Mathf.Abs((this.gameObject.transform.position.x + main.xLatarNow)/128);
		fireY = (int) Mathf.Abs((this.gameObject.transform.position.y - main.yLatarNow)/128);
		if(main.map[fireY,fireX] == 3){
			// The grid cell alone is not enough; the box must also be within 100 units on both
			// axes, so a box still sliding into the cell is not melted yet.
			if(main.mapObj[fireY,fireX].transform.position.x > this.gameObject.transform.position.x-100 && 
				main.mapObj[fireY,fireX].transform.position.x < this.gameObject.transform.position.x+100){
				if(main.mapObj[fireY,fireX].transform.position.y < this.gameObject.transform.position.y+100 && 
					main.mapObj[fireY,fireX].transform.position.y > this.gameObject.transform.position.y-100){
					print(main.mapObj[fireY,fireX].name);
					float xnya, ynya;
					xnya = main.mapObj[fireY,fireX].transform.position.x;
					ynya = main.mapObj[fireY,fireX].transform.position.y;
					// iceStop is set and animIce ended, then the saved x and y are restored, so
					// the box stops where it is. Its z is set to 750.
					main.mapObj[fireY,fireX].GetComponent<box_script>().iceStop = true;
					if(main.mapObj[fireY,fireX].GetComponent<box_script>().animIce != null){
						main.mapObj[fireY,fireX].GetComponent<box_script>().animIce.End();
					}
					main.mapObj[fireY,fireX].transform.position = new Vector3(xnya, ynya, 750);
					arr = main.mapObj[fireY,fireX].GetComponentsInChildren<UIButtonMaxi>();
					arr[1].Hide(true);
					// box_script.melted runs when the "melt" animation finishes.
					main.mapObj[fireY,fireX].GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(main.mapObj[fireY,fireX].GetComponent<box_script>().melted);
					main.mapObj[fireY,fireX].GetComponent<UIButtonMaxi>().playAnimCode("melt");
					main.SC.playEs_Uap();
					this.gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOff");
					CancelInvoke("cekSwinePos2");
					// The cell now records this fire object with value 4, so later checks on this
					// cell no longer see an ice box.
					main.map[fireY,fireX] = 4;
					main.mapObj[fireY,fireX] = this.gameObject;
					melting = true;
					main.SC.playEs_Uap();
				}
			}
		}
		if(!main.lose){
			if(main.swine.transform.position.x > this.gameObject.transform.position.x-100 && 
				main.swine.transform.position.x < this.gameObject.transform.position.x+100){
				if(main.swine.transform.position.y < this.gameObject.transform.position.y+100 && 
					main.swine.transform.position.y > this.gameObject.transform.position.y-100 && 
					!main.isTransporting){
					// Drops the burning delegate so "fire1" does not start over the lose
					// animation.
					this.gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
					float xnya, ynya;
					xnya = main.swine.transform.position.x;
					ynya = main.swine.transform.position.y;
					main.lose = true;
					main.blhKlik = false;
					main.blhGerak = false;
					main.stopcek = true;
					main.next = true;
					if(main.animSwine != null){
						main.animSwine.End();
					}
					main.swine.transform.position = new Vector3(xnya,ynya,main.swine.transform.position.z);
					main.swine.SetAnimCompleteDelegate(main.levelFailed);
					main.swine.playAnimCode("terpanggang");
					main.SC.playEs_Uap();
					// Achievement index 17 is used for this death; the spike death uses 16.
					SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[17]);
					main.UIcam.transform.position = new Vector3(-3000,0,0);
					
					for(int k = 0; k < main.wolfInGame.Count; k++){
						if(main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf != null){
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().blhPatroli = false;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().balikPos = false;
							float xxnya,yynya;
							xxnya = main.wolfInGame[k].transform.position.x;
							yynya = main.wolfInGame[k].transform.position.y;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf.End();
							main.wolfInGame[k].transform.position = new Vector3(xxnya,yynya,main.wolfInGame[k].transform.position.z);
							main.wolfInGame[k].gotoAndStop(0);
						}
					}

					main.StopAllCoroutines();
				} else {
					// After a melt, the "fireOff" animation is playing, so no swine polling is
					// started.
					if(!melting){
						CancelInvoke("cekSwinePos2");
						InvokeRepeating("cekSwinePos2", 0f, 0.3f);
					}
				}
			} else {
				if(!melting){
					CancelInvoke("cekSwinePos2");
					InvokeRepeating("cekSwinePos2", 0f, 0.3f);
				}
			}
		}
	}

	/// <summary>
	/// Repeats fireLoop's ice-melt and swine checks every 0.3 s, using the fireX and fireY that
	/// fireLoop cached. It cancels itself after a melt or a loss. It does not check main.lose
	/// before the ice part.
	/// </summary>
	void cekSwinePos2(){
		if(main.map[fireY,fireX] == 3){
			if(main.mapObj[fireY,fireX].transform.position.x > this.gameObject.transform.position.x-100 && 
				main.mapObj[fireY,fireX].transform.position.x < this.gameObject.transform.position.x+100){
				if(main.mapObj[fireY,fireX].transform.position.y < this.gameObject.transform.position.y+100 && 
					main.mapObj[fireY,fireX].transform.position.y > this.gameObject.transform.position.y-100){
					float xnya, ynya;
					xnya = main.mapObj[fireY,fireX].transform.position.x;
					ynya = main.mapObj[fireY,fireX].transform.position.y;
					main.mapObj[fireY,fireX].GetComponent<box_script>().iceStop = true;
					if(main.mapObj[fireY,fireX].GetComponent<box_script>().animIce != null){
						main.mapObj[fireY,fireX].GetComponent<box_script>().animIce.End();
					}
					main.mapObj[fireY,fireX].transform.position = new Vector3(xnya, ynya, 750);
					arr = main.mapObj[fireY,fireX].GetComponentsInChildren<UIButtonMaxi>();
					arr[1].Hide(true);
					main.mapObj[fireY,fireX].GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(main.mapObj[fireY,fireX].GetComponent<box_script>().melted);
					main.mapObj[fireY,fireX].GetComponent<UIButtonMaxi>().playAnimCode("melt");
					main.SC.playEs_Uap();
					this.gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fireOff");
					CancelInvoke("cekSwinePos2");
					main.map[fireY,fireX] = 4;
					main.mapObj[fireY,fireX] = this.gameObject;
					melting = true;
				}
			}
		}
		if(!main.lose){
			if(main.swine.transform.position.x > this.gameObject.transform.position.x-100 && 
				main.swine.transform.position.x < this.gameObject.transform.position.x+100){
				if(main.swine.transform.position.y < this.gameObject.transform.position.y+100 && 
					main.swine.transform.position.y > this.gameObject.transform.position.y-100 && 
					!main.isTransporting){
					// Cancelled here, since polling must stop once the level is lost.
					CancelInvoke("cekSwinePos2");
					float xnya, ynya;
					xnya = main.swine.transform.position.x;
					ynya = main.swine.transform.position.y;
					main.lose = true;
					main.blhKlik = false;
					main.blhGerak = false;
					main.stopcek = true;
					main.next = true;
					if(main.animSwine != null){
						main.animSwine.End();
					}
					main.swine.transform.position = new Vector3(xnya,ynya,main.swine.transform.position.z);
					main.swine.SetAnimCompleteDelegate(main.levelFailed);
					main.swine.playAnimCode("terpanggang");
					main.SC.playEs_Uap();
					SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[17]);
					main.UIcam.transform.position = new Vector3(-3000,0,0);
					
					for(int k = 0; k < main.wolfInGame.Count; k++){
						if(main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf != null){
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().blhPatroli = false;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().balikPos = false;
							float xxnya,yynya;
							xxnya = main.wolfInGame[k].transform.position.x;
							yynya = main.wolfInGame[k].transform.position.y;
							main.wolfInGame[k].gameObject.GetComponent<wolf_script>().animWolf.End();
							main.wolfInGame[k].transform.position = new Vector3(xxnya,yynya,main.wolfInGame[k].transform.position.z);
							main.wolfInGame[k].gotoAndStop(0);
						}
					}

					main.StopAllCoroutines();
				}
			}
		}
	}

	/// <summary>
	/// Completion callback for "fireOn": it clears itself first, so the switch to the "fire1"
	/// animation happens once.
	/// </summary>
	void burning(SpriteBase spr){
		this.gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
		this.gameObject.GetComponent<UIButtonMaxi>().playAnimCode("fire1");
	}
}
