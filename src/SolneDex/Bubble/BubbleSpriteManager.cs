/*
 * Maps each bubble colour to its sprite: once setup finishes the list is sorted by colour value,
 * so each lookup reads the entry at that colour's value minus one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble
{
	public class BubbleSpriteManager : BaseGameService
	{

		[Serializable]
		public class ColorSprite
		{
			public BubbleColor.Color color;
			public Sprite sprite;
		}

		[SerializeField]
		List<ColorSprite> colorSpriteList;

		public override int InitPriority {
			get {
				return -2000;
			}
		}

		public override void OnFinishSetup ()
		{
			base.OnFinishSetup ();
			colorSpriteList.Sort ((ColorSprite a, ColorSprite b) => {
				return (int)a.color - (int)b.color;
			});
		}

		public Sprite GetRegularSprite (BubbleColor.Color c)
		{
			if (c == BubbleColor.Color.None) {
				Debug.LogError ("cannot get sprite for color none");
				return null;
			}
			// With colours 1, 2 and 3 sorted in order, colour 2 reads index 1; this holds only
			// when each colour value from 1 upward has exactly one entry.
			return colorSpriteList [((int)c) - 1].sprite;
		}
	}
}
