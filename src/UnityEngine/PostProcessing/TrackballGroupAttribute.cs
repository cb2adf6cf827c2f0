/*
 * Property attribute with no fields, carrying no data beyond its type.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
    }
}
