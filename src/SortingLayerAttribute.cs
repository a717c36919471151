/*
 * Empty marker attribute built on Unity's PropertyAttribute, carrying no data.
 */
using UnityEngine;

public class SortingLayerAttribute : PropertyAttribute
{
}
