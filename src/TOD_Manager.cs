/*
 * Copies a given hour, longitude, latitude and UTC value into the referenced sky component's cycle
 * and world settings.
 */
using UnityEngine;

public class TOD_Manager : MonoBehaviour 
{
    [SerializeField]
    private TOD_Sky _localSkyManager;

    public void setTOD(float _hours , float _longitude , float _latitude , float _utc)
    {
        _localSkyManager.Cycle.Hour = _hours;
        _localSkyManager.World.Longitude = _longitude;
        _localSkyManager.World.Latitude = _latitude;
        _localSkyManager.World.UTC = _utc;
    }
}
