// The play flow's helpers: a level started from the map with changes to its definition and boosters, the
// dialog open on top, the player's profile.
using System;
using System.Linq;
using UnityEngine;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Tests
{

public abstract partial class World
{
    // The start, with the map, then the level as the map's play dialog starts it, its definition changed first.
    protected static GamePlayScene StartLevel(int level, Action<LevelDefinition> change = null, params PreGameBoosterType[] boosters)
    {
        LaunchMap();
        var definition = LevelDefinition.Load(level);
        if (change != null)
            change(definition);
        return LoadLevel(level, definition, 3f, boosters);
    }

    // The dialog of the type on top, still taking input.
    protected static T TopDialog<T>() where T : Dialog.Dialog
    {
        return UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(d => d.GetComponent<CanvasGroup>().interactable);
    }

    protected static PlayerProfile Profile { get { return UserProfileManager.Instance.GetPlayer(); } }
}
}
