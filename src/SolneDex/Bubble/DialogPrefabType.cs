/*
 * Dialog prefab kinds, with Menu as the only member.
 */
namespace SolneDex.Bubble
{
    public enum DialogPrefabType
    {
        Menu,
    }
}
