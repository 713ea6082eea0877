/*
 * Plays the visual side of the assimilate skill by dimming the scene and spawning three
 * skill-effect entities on grid rows m_fromTopRow, m_fromTopRow-1 and m_fromTopRow-2. It also
 * sends two copies of the skill sound sliding apart, one left and one right. TriggerEffect starts
 * the Do coroutine, which does all of this within a single frame. It then reports completion and
 * schedules its own despawn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using SolneDex.Bubble.Play;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
	public class AssimilateVisualEffect : BubbleVisualEffect
	{
		
		/// <summary>
		/// Hex row of the first effect; the second and third effects use the row indices one and
		/// two below this value.
		/// </summary>
		public int m_fromTopRow;
		public override EntityType.Type entityType {
			get {
				return EntityType.Type.VisualEffect_Assimilate;
			}
		}

		public override void TriggerEffect ()
		{
			base.StartCoroutine (Do ());
		}
	
		IEnumerator Do()
		{
			var playScene = GamePlayScene.Instance;
			var dimLayer = playScene.prefabFactory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane);
            dimLayer.transform.SetParent(playScene.objectRoot.transform, true);
            dimLayer.PlayAnim(1f);
            var entityFactory = SingletonMonoBehavior<BubbleEntityFactory>.Instance;
            var effect = entityFactory.SpawnEntity<AssimilateSkillEffectEntity>(EntityType.Type.AssimilateSkillEffect);
			{
				// Only the y of the converted hex point is used; x is fixed at 0 so each effect is
				// centered horizontally in the bubbles object, with depth -3.1.
				var topPos = playScene.gameLevel.CubicToBubblesObjectPosition(new HexPoint(0, m_fromTopRow)).y;
				effect.transform.SetParent(playScene.levelTransform.bubblesObjectTr, false);
				effect.transform.localPosition = new Vector3(0,topPos, -3.1f);
			}
			effect.PlayAnimation();
			effect = entityFactory.SpawnEntity<AssimilateSkillEffectEntity>(EntityType.Type.AssimilateSkillEffect);
			{
				var topPos = playScene.gameLevel.CubicToBubblesObjectPosition(new HexPoint(0, m_fromTopRow-1)).y;
				effect.transform.SetParent(playScene.levelTransform.bubblesObjectTr, false);
				effect.transform.localPosition = new Vector3(0,topPos, -3.1f);
			}
			effect.PlayAnimation();

			var soundLeft = entityFactory.SpawnEntity<SfxSoundEntity>(EntityType.Type.SfxSound);
			soundLeft.transform.SetParent(playScene.objectRoot.transform, false);
			// At this point effect still refers to the second spawned effect, so both sounds start
			// at its position before tweening to local x of -5 and 5 over half a second.
			soundLeft.transform.position = effect.transform.position;
			soundLeft.transform.DOLocalMoveX(-5f, 0.5f);
			soundLeft.Play(SfxSoundType.Sfx_Skill_Assimilate);
			var soundRight = entityFactory.SpawnEntity<SfxSoundEntity>(EntityType.Type.SfxSound);
			soundRight.transform.SetParent(playScene.objectRoot.transform, false);
			soundRight.transform.position = effect.transform.position;
			soundRight.transform.DOLocalMoveX(5f, 0.5f);
			soundRight.Play(SfxSoundType.Sfx_Skill_Assimilate);

			effect = entityFactory.SpawnEntity<AssimilateSkillEffectEntity>(EntityType.Type.AssimilateSkillEffect);
			{
				var topPos = playScene.gameLevel.CubicToBubblesObjectPosition(new HexPoint(0, m_fromTopRow-2)).y;
				effect.transform.SetParent(playScene.levelTransform.bubblesObjectTr, false);
				effect.transform.localPosition = new Vector3(0,topPos, -3.1f);
			}
			effect.PlayAnimation();


			// Nothing is yielded before this line, so completion is reported right after
			// everything is spawned, not when the animations finish.
			OnComplete ();
			Despawn (0f,1f);
			yield break;
		}
	
	}

}
