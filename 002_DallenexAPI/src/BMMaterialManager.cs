/*
 * Assigns each material its high-resolution texture at startup when quality allows, matching mats,
 * texturesLo and texturesHi by index, so the arrays must line up slot for slot.
 */
using UnityEngine;

public class BMMaterialManager : MonoBehaviour
{
    public Material[] mats;
    public Texture[]  texturesLo;
    public Texture[] texturesHi;
    
    //To remove hi-scale texture references
    [ContextMenu("Set All To Lo")]
    void PrepToLo() {
        int aLen = mats.Length;
        for (int i = 0; i < aLen; ++i) {
            mats[i].mainTexture = texturesLo[i];
        }
    }
    
    void Start() {        
        // Levels 0 and 1 count as low quality.
        bool bIsLoQuality = BMQualityManager.GetLevel() < 2;
        
        int aLen = mats.Length;
            for (int i = 0; i < aLen; ++i) {

                if (bIsLoQuality) { continue; }


                mats[i].mainTexture = texturesHi[i];
            }            
    }
}
