/*
 * Empty component whose constructor does nothing and which holds no state.
 */
using UnityEngine;

public class BubbleDatabaseManager : MonoBehaviour
{
    public BubbleDatabaseManager()
    {

    }
}
