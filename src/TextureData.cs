/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing at runtime.
 */
using Unity.Entities;
using UnityEngine;
using UnityEngine.Rendering;

public class TextureData : MonoBehaviour
{
    void Start()
    {
       
        
    }

    void Update()
    {
        
    }
}
