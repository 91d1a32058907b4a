/*
 * Holds one table's id and its player-count and join-money text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableItemScript : MonoBehaviour
{
	public int tableId;
	public Text numOfPlayers;
	public Text tableMoneyJoin;
}
