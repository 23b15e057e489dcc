/*
 * Abstract base for sets of ScriptableObject assets, adding a serialized look-up flag and a hidden
 * list of asset GUID references; LookUp and Cleanup are empty virtual hooks here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Scripts.Sets
{
    public abstract class AssetsSet<T> : BaseSet<T> where T : ScriptableObject
    {
        [FormerlySerializedAs("doNotLoopUpAutomatically")] [SerializeField] 
        protected bool doNotLookUpAutomatically = false;
        
        [HideInInspector][SerializeField] private List<global::Sets.AssetGuidReference> assetsGuidReferences = null;

        public virtual void LookUp()
        {
        }

        public virtual void Cleanup()
        {
        }
    }
}
