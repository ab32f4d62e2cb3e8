/*
 * Hides this object at start if the male uniform at ClothesNo is unlocked.
 */
using UnityEngine;
public class ClotheDispMale : MonoBehaviour
{
    public int ClothesNo;

    void Start()
    {
        if (SaveData.bUnlockMaleUniform[ClothesNo]) this.gameObject.SetActive(false);
    }

}
