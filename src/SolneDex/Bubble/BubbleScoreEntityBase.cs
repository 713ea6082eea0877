/*
 * Base for score text entities, where Score reads and writes the number through the text and Reset
 * returns the text to its local origin at full opacity.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace SolneDex.Bubble
{
    public abstract class BubbleScoreEntityBase : EntityBase
    {
        [SerializeField]
        protected TextMeshPro textMesh;
        public override void Reset()
        {
            textMesh.transform.localPosition = Vector3.zero;
            var color = textMesh.color;
            textMesh.color = new Color(color.r, color.g, color.b, 1);
        }

        public int Score
        {
        	get{
                // Parses the shown text, so any text that is not a plain integer makes int.Parse
                // throw.
                return int.Parse(textMesh.text);
        	}
        	set{
                textMesh.text = value.ToString();
        	}
        }
    }
}
