/*
 * An empty serializable class in the namespace Sets, with no members.
 */
namespace Sets
{
    [System.Serializable]
    public class AssetGuidReference
    {
    }
}
