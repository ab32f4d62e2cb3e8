/*
 * Kills the player when an object tagged "Player" enters this trigger, by finding the tagged
 * player and calling OnDead on its TPSPlayer component if it has one.
 */
using UnityEngine;

public class PlayerDeadCollision : MonoBehaviour 
{
	// Use this for initialization
	void OnSpawn () 
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player")){
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            TPSPlayer TPSScript = player.GetComponent<TPSPlayer>();
            if (TPSScript) {
                TPSScript.OnDead();
            }         
        }
    }

}	
