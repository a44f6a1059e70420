using UnityEngine;

/// <summary>
/// A marker bahaviour attached to objects receiving raycast. It can be used for sorting.
/// </summary>
public class RaycastEnabled : MonoBehaviour
{
}
