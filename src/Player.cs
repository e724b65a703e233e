/*
 * Player settings set in the Inspector; PlayerBaker copies all four fields into a PlayerData
 * component.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed = 5f;
    public Vector3 cameraOffset = new Vector3(0,30,-10);
    public float cameraLagSpeed = 2f;
    public float flightHeight = 10f;
}
