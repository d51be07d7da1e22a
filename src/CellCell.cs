/*
 * Holds the tile type cellnum, which a slot copies into its numOfCell when this tile sits there.
 */
using UnityEngine;

public class CellCell : MonoBehaviour {
	public int cellnum;

}
