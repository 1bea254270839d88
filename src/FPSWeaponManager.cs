using UnityEngine;

    /// <summary>
    /// FPS weapons manager.This scripts manages the player inventory.
    /// </summary>
public class FPSWeaponManager: MonoBehaviour{

    [Header("Inventory")]

    [SerializeField] FPSWeapon[] _weaponsInventory;
    
    //Is weapon ready to be used?
    public bool _ready = false;

    /// <summary>
    /// Index into _weaponsInventory. OnSwitchWeapon steps it 0,1,2,3,4 and then back to 0. A switch
    /// happens only while _ready is true and clears _ready.
    /// </summary>
    int _currentSelectedWeapon = 0;
    
    /// <summary>
    /// On switch the weapon.
    /// </summary>
    public void OnSwitchWeapon(){
        //If we are not ready to switch weapons then don't switch.
        if(!_ready)
            return;
        else
            _ready = false;            
        
        //Set the weapon to the next one or if we have reached the MAX weapon count set it back to 0.
        _currentSelectedWeapon = _currentSelectedWeapon + 1 > 4 ? 0 : _currentSelectedWeapon + 1;
    
    }
    
    /// <summary>
    /// Enables the initial weapon that will be used in the demo.
    /// </summary>
    public void EnableWeapon(){
        // The stored selection is used directly as an index. A value outside the inventory throws
        // IndexOutOfRangeException. _ready is not changed here.
        _currentSelectedWeapon = IOStream.getGunSelected();
        _weaponsInventory[_currentSelectedWeapon].gameObject.SetActive(true);
        _weaponsInventory[_currentSelectedWeapon].Select();
    }

}
