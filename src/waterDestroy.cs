/*
 * Ends the game with GameLoose(1) when a Vehicle, Truck or playCar collider enters.
 */
using UnityEngine;

public class waterDestroy : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Vehicle") || col.CompareTag("Truck") || col.CompareTag("playCar"))
        {
            GameManager.Instance.GameLoose(1);
        }
    }
}
