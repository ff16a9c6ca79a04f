/*
 * Stores the equipped armour as its index in _armaduras under the ArmaduraEquipada pref, which
 * defaults to 0. Equipar finds that index by matching _nameID and saves it.
 */
using UnityEngine;

public class ManagerArmadura : MonoBehaviour {

    public Armadura[] _armaduras;

    public int GetIndiceEquipado()
    {
        return PlayerPrefs.GetInt("ArmaduraEquipada", 0);
    }

    public void Equipar(Armadura armadura)
    {
        for (int i = 0; i < _armaduras.Length; i++)
        {
            if (_armaduras[i]._nameID == armadura._nameID)
            {
                PlayerPrefs.SetInt("ArmaduraEquipada", i);
                PlayerPrefs.Save();
            }
        }
    }
}
