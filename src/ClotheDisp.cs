/*
 * Hides this object at start if the female uniform at ClothesNo is unlocked.
 */
using UnityEngine;
//豌ｴ逹縺後↑縺・
public class ClotheDisp : MonoBehaviour
{
    public int ClothesNo;
    void Start()
    {
        if (SaveData.bUnlockFemaleUniform[ClothesNo]) this.gameObject.SetActive(false);
    }

}
