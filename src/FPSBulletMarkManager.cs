/*
 * Empty MonoBehaviour whose Start and Update methods contain no statements.
 */
using UnityEngine;

public class FPSBulletMarkManager : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
