// Stand-in for Unity's AssetBundle: holds a main asset; unloading drops it.
using System;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        internal AssetBundle(Object mainAsset)
        {
            this.mainAsset = mainAsset;
            name = "";
        }

        public Object mainAsset { get; private set; }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && mainAsset != null) Object.DestroyImmediate(mainAsset);
            mainAsset = null;
        }
    }
}
