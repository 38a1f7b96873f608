/*
 * Thin static wrapper over Unity's quality level; level and quality convert one-to-one, so either
 * conversion returns its argument unchanged.
 */
using UnityEngine;
 

public class  BMQualityManager  {
    
    public static void Init() {
        int curQualLevel = 1;
    }
    
    
    public static int LevelFromQuality(int quality)
    {
        return quality;
    }
    
    public static int QualityFromLevel(int localLevel)
    {
        return localLevel;
    }
    
    public static int GetLevel()
    {
        return QualitySettings.GetQualityLevel();
    }
} 
