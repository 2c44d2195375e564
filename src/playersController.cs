/*
 * Spawns copies of the player prefab in a row along x, ten units apart by currentPlayer. Each copy
 * is numbered by its place in playersList.
 */
using UnityEngine;
using System.Collections.Generic;

public class playersController : MonoBehaviour {

	//Variables para control de numero de jugadores y gestionar el innstanciado
	
	public int NPlayers { get{return nPlayers;} set{nPlayers = value;} }
    public int nPlayers = 3;
	public GameObject player;
	public int currentPlayer;
	
    public List<GameObject> playersList = new List<GameObject>();

     void Start()
    {
       
    }

    public void CreatePlayer()
    {
		
        GameObject newPlayer;
		Vector3 position = setPosPlayer(currentPlayer);
		newPlayer = Instantiate(player,position,Quaternion.identity);
		currentPlayer++;
		
		// The ID is read before Add, so the first player gets 0 and the second 1.
		newPlayer.GetComponent<PlayerMove>().playerID = playersList.Count;
		playersList.Add(newPlayer);
		
		
	
    }


   
    void DeletePlayer()
    {

    }
    void RespawnPlayer()
    {

    }

	 Vector3 setPosPlayer(int n)
	{
		
		return new Vector3(n*10,0,0);
	} 
	

	
	








}
