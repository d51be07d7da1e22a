/*
 * Each slot of the sliding puzzle stores its tile's type and links to up to four neighbours, and
 * together the slots spread power across the board. CheckForFired marks a slot powered and
 * recurses through the Chek methods into neighbours whose tiles connect, starting at source slot
 * 13. Goal slots 3 and 16 instead switch off the coin or exit lightning when linked to a powered
 * neighbour. Clicking a tile slides it into an adjacent empty slot and asks Cell15 to clear and
 * redo the flood.
 */
using UnityEngine;

public class CellPoint : MonoBehaviour {
	public int numOfPoint;
	public CellPoint scrleft;
	public CellPoint scrup;
	public CellPoint scrright;
	public CellPoint scrdown;
	public bool empty;
	public bool fired;
	public int numOfCell;
	public CellCell curcell;
	public Cell15 mainscr;
	public ParticleSystem ps;

	void OnEnable() {
		ps.Stop();
	}
	public void CheckForFired() {
		// Empty slots and point 0 never take or pass power, and a powered point has already passed
		// its power on, so a loop of tiles ends there.
		if(!empty && numOfPoint != 0 && !fired) {
			//13
			if (numOfPoint == 13) {
				// The source only looks at its own tile: type 4 sends power to the slot above and
				// type 5 to the right, each only into an occupied slot. Any other type leaves the
				// flood empty.
				if(numOfCell == 4   && !scrup.empty)	{fired = true;scrup.CheckForFired();}
				if(numOfCell == 5	&& !scrright.empty) {fired = true;scrright.CheckForFired();}
			}
			//3
			else if(numOfPoint == 3) {
				// Goal slots never set fired, so they never pass power on. A match needs this tile
				// and a powered neighbour to face each other: tile 4 with a left tile of 2 or 5,
				// tile 6 with a lower tile of 6, 4 or 1, or tile 1 with a right tile of 3.
				if(!scrleft.empty 	&& scrleft.fired 	&& numOfCell == 4){
					if(scrleft.numOfCell == 2 ||
						scrleft.numOfCell == 5 ) { 
							mainscr.lightningCoin.SetActive(false);
							mainscr.SoundShutDown();
					}
				}
				if (!scrdown.empty  && scrdown.fired	&& numOfCell == 6) {
					if(scrdown.numOfCell == 6  ||
						scrdown.numOfCell == 4 ||
						scrdown.numOfCell == 1)	{
							mainscr.lightningCoin.SetActive(false);
							mainscr.SoundShutDown();
					}
				}
				if (!scrright.empty && scrright.fired  && numOfCell == 1	
					&& scrright.numOfCell == 3 )	{
					mainscr.lightningCoin.SetActive(false);
					mainscr.SoundShutDown();
				}
			}
			//16
			else if(numOfPoint == 16) {
				// The exit goal works the same way: tile 5 with a powered left tile of 5 or 1, or
				// tile 1 with a powered upper tile of 6 or 3.
				if(!scrleft.empty 	&& scrleft.fired 	&& numOfCell == 5){
					if(scrleft.numOfCell == 5 ||
						scrleft.numOfCell == 1 ) { 
							mainscr.lightningExit.SetActive(false);
							mainscr.SoundShutDown();
					}
				}
				if (!scrup.empty && scrup.fired  && numOfCell == 1	){
					if(scrup.numOfCell == 6  ||
						scrup.numOfCell == 3)
						{	
							mainscr.lightningExit.SetActive(false);
							mainscr.SoundShutDown();
					}
				}
			}

			// The openings these checks imply are: 1 up-right, 2 right-down, 3 left-down, 4
			// left-up, 5 left-right, 6 up-down. Every powered neighbour whose tile faces this one is
			// followed.
			if (numOfPoint != 13 && numOfPoint != 3 && numOfPoint != 16) {
			// A powered left neighbour whose tile opens right enters this tile, which then passes
			// power out of its other opening: tile 3 down, 4 up, 5 right. Example: left tile 2 and
			// this tile 5 call ChekRight. Tiles without a left opening ignore it.
			if (scrleft != null && scrleft.fired) {
				if (scrleft.numOfCell == 1 ||
					scrleft.numOfCell == 2 ||
					scrleft.numOfCell == 5 ) { 
					if (numOfCell == 3) { ChekDown(); }
					if (numOfCell == 4) { ChekUp(); }
					if (numOfCell == 5) { ChekRight(); }
				}
			}
			if (scrup != null	&& scrup.fired) {
				if (scrup.numOfCell == 2 ||
					scrup.numOfCell == 3 ||
					scrup.numOfCell == 6 ){
					if (numOfCell == 1) { ChekRight(); }
					if (numOfCell == 4) { ChekLeft(); }
					if (numOfCell == 6) { ChekDown(); }
				}
			}
			if (scrright != null	&& scrright.fired) {
				if (scrright.numOfCell == 3 ||
					scrright.numOfCell == 4 ||
					scrright.numOfCell == 5 ) {
					if (numOfCell == 1) { ChekUp(); }
					if (numOfCell == 2) { ChekDown(); }
					if (numOfCell == 5) { ChekLeft(); }
				}
			}
			if (scrdown != null	&& scrdown.fired) {
				if (scrdown.numOfCell == 1 ||
					scrdown.numOfCell == 4 ||
					scrdown.numOfCell == 6 ) {
					if (numOfCell == 2) { ChekRight(); }
					if (numOfCell == 3) { ChekLeft();  }
					if (numOfCell == 6) { ChekUp();    }
				}
			}

			}
		}
	}
	/// <summary>
	/// Setting fired before recursing ends cycles, because CheckForFired returns at once on a fired
	/// slot. Power only goes on if the left tile opens right, so a tile facing away is never
	/// entered.
	/// </summary>
	public void ChekLeft() {
		fired = true;
		if (scrleft != null) {
			if (scrleft.numOfCell == 1 ||
				scrleft.numOfCell == 2 ||
				scrleft.numOfCell == 5 ) { scrleft.CheckForFired(); }
		}
	}
	public void ChekUp() {
		fired = true;
		if (scrup != null) {
			if (scrup.numOfCell == 2 ||
				scrup.numOfCell == 3 ||
				scrup.numOfCell == 6 ){ scrup.CheckForFired(); }
		}
	}
	public void ChekRight() {
		fired = true;
		if (scrright != null) {
			if (scrright.numOfCell == 3 ||
				scrright.numOfCell == 4 ||
				scrright.numOfCell == 5 ) { scrright.CheckForFired(); }
		}
	}
	public void ChekDown() {
		fired = true;
		if (scrdown != null) {
			if (scrdown.numOfCell == 4 ||
				scrdown.numOfCell == 1 ||
				scrdown.numOfCell == 6 ) { scrdown.CheckForFired(); }
		}
	}
	/// <summary>
	/// Neighbours are tried in the order left, up, right, down, and the tile moves into the first
	/// empty one found. Its type and tile reference move to that slot, this slot is cleared to
	/// empty with type 0, and StartCheck redoes the whole flood for the new layout.
	/// </summary>
	void OnMouseDown() {
		if(!empty && mainscr.panelOn) {
			if (scrleft != null && scrleft.empty) {
				curcell.gameObject.transform.position = scrleft.gameObject.transform.position;
				scrleft.curcell = curcell;
				fired = false;
				scrleft.numOfCell = curcell.cellnum;
				scrleft.empty = false;
				curcell = null;
				numOfCell = 0;
				empty = true;
				mainscr.SoundClick();
				mainscr.StartCheck();
			} else if (scrup != null && scrup.empty) {
				curcell.gameObject.transform.position = scrup.gameObject.transform.position;
				scrup.curcell = curcell;
				fired = false;
				scrup.numOfCell = curcell.cellnum;
				scrup.empty = false;
				curcell = null;
				numOfCell = 0;
				empty = true;
				mainscr.SoundClick();
				mainscr.StartCheck();
			} else if(scrright != null && scrright.empty) {
				curcell.gameObject.transform.position = scrright.gameObject.transform.position;
				scrright.curcell = curcell;
				fired = false;
				scrright.numOfCell = curcell.cellnum;
				scrright.empty = false;
				curcell = null;
				numOfCell = 0;
				empty = true;
				mainscr.SoundClick();
				mainscr.StartCheck();
			} else if(scrdown != null && scrdown.empty) {
				curcell.gameObject.transform.position = scrdown.gameObject.transform.position;
				scrdown.curcell = curcell;
				fired = false;
				scrdown.numOfCell = curcell.cellnum;
				scrdown.empty = false;
				curcell = null;
				numOfCell = 0;
				empty = true;
				mainscr.SoundClick();
				mainscr.StartCheck();
			}
		}
	}
	void OnMouseEnter() {
		if(!empty && mainscr.panelOn) {
			ps.Play();
		}
	}
	void OnMouseExit() {
		ps.Stop();
	}
}
