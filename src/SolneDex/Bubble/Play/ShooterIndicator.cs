using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The aiming guide: a row of dots from the first slot along the turret's direction, turned
    /// back at the play area's sides, in the colour of the bubble to fire. It shows while the
    /// turret's drag is valid.
    /// </summary>
    public class ShooterIndicator : MonoBehaviour
    {
        [SerializeField]
        private List<SpriteRenderer> _dots = new List<SpriteRenderer>();
        [SerializeField]
        private float _dotSpacing = 0.5f;

        public Vector2 startPoint;
        public float bubbleRadius;

        public void setColor(Color c)
        {
            foreach (var dot in _dots)
                dot.color = c;
        }

        void LateUpdate()
        {
            var scene = GamePlayScene.Instance;
            var turret = scene.bubbleShooter.m_bubbleTurret;
            bool show = turret.m_isValidDrag;
            Rect area = scene.gameLevel.m_playArea;
            Vector2 pos = startPoint;
            Vector2 dir = turret.m_shooterDir;
            for (int i = 0; i < _dots.Count; i++)
            {
                pos += dir * _dotSpacing;
                // A dot past a side is mirrored back inside, as the shot bounces there.
                if (pos.x < area.xMin + bubbleRadius || pos.x > area.xMax - bubbleRadius)
                {
                    float side = pos.x < area.xMin + bubbleRadius ? area.xMin + bubbleRadius : area.xMax - bubbleRadius;
                    pos.x = 2f * side - pos.x;
                    dir.x = -dir.x;
                }
                _dots[i].gameObject.SetActive(show && pos.y < area.yMax);
                _dots[i].transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            }
        }
    }
}
