using UnityEngine;

/// <summary>
/// The background picture of an episode map; the map keeps it hidden while it is out of view.
/// </summary>
public class MapBackground : MonoBehaviour
{
}
