/*
 * Each test fills the private _prefabs list of a BubbleEntityFactory through Prefab and spawns
 * pooled entities from it. It then moves game time with Run or Engine.Frame and checks when the
 * entity hides and when it leaves the spawned state. It also checks that the next spawn of the
 * type reuses the entity and resets it. The private fields the prefabs need (text meshes,
 * durations, renderers) are set by reflection through Set, so their names here must match the
 * entity classes.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using SolneDex.Bubble.Play;
using Xunit;

namespace SolneDex.Bubble.Tests
{
    public class EntityTests : World
    {
        // A concrete score entity, as the play scene's score prefabs are.
        public class ScoreEntity : BubbleScoreEntityBase
        {
            /// <summary>
            /// BubbleScore is the type the tests pass to SpawnEntity to get copies of this prefab.
            /// </summary>
            public override EntityType.Type entityType { get { return EntityType.Type.BubbleScore; } }
        }

        readonly Transform m_prefabs;
        readonly BubbleEntityFactory m_factory;

        public EntityTests()
        {
            // Prefabs sit under an inactive holder, so their Awake does not run (as a prefab asset).
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            m_prefabs = holder.transform;
            m_factory = Make<BubbleEntityFactory>("Factory");
            // The list starts empty, so each test adds exactly the prefabs it spawns; a type
            // without one gives null.
            Set(m_factory, "_prefabs", new List<EntityBase>());
        }

        T Prefab<T>() where T : EntityBase
        {
            // The prefab is named after its type, parented to the inactive holder and appended to
            // the list fetched by Get. The cast requires _prefabs to stay a List<EntityBase>.
            T prefab = Make<T>(typeof(T).Name, m_prefabs);
            ((List<EntityBase>)Get(m_factory, "_prefabs")).Add(prefab);
            return prefab;
        }

        ScoreEntity ScorePrefab()
        {
            ScoreEntity prefab = Prefab<ScoreEntity>();
            // The score entity reaches its text through the private textMesh field, so the child
            // is wired there explicitly.
            Set(prefab, "textMesh", Make<TextMeshPro>("Text", prefab.transform));
            return prefab;
        }

        [Fact]
        public void PooledEntityIsResetOnSpawnDespawnedAfterItsDelaysAndReused()
        {
            ScoreEntity prefab = ScorePrefab();

            var score = m_factory.SpawnEntity<ScoreEntity>(EntityType.Type.BubbleScore);
            // A spawn returns a copy, never the prefab itself.
            Assert.NotSame(prefab, score);
            Assert.True(score.gameObject.activeInHierarchy && score.IsSpawn);
            TextMeshPro text = score.GetComponentInChildren<TextMeshPro>();
            // These lines dirty the copy so the reuse below can prove the reset: a score, the text
            // raised to y 1, and alpha 0.2.
            score.Score = 30;
            text.transform.localPosition = new Vector3(0, 1, 0);
            text.color = new Color(1, 1, 1, 0.2f);

            // Despawn takes two delays of 0.5 s. At 0.4 s the entity is still visible. At 0.6 s it
            // is hidden but still spawned, with a despawn count of 1. At 1.1 s it is back in the
            // pool, and the count is 0 again.
            Assert.True(score.Despawn(0.5f, 0.5f));
            Run(0.4f);
            Assert.True(score.gameObject.activeSelf);
            Run(0.2f);
            Assert.False(score.gameObject.activeSelf);
            Assert.True(score.IsSpawn);
            Assert.Equal(1, m_factory.GetDespawnCount());
            Run(0.5f);
            Assert.False(score.IsSpawn);
            Assert.Equal(0, m_factory.GetDespawnCount());

            // The pool hands back the same object, counted as its second instance. It is active
            // again, with the text at local zero and alpha 1.
            var again = m_factory.SpawnEntity<ScoreEntity>(EntityType.Type.BubbleScore);
            Assert.Same(score, again);
            Assert.Equal(2, again.InstanceNum);
            Assert.True(again.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, text.transform.localPosition);
            Assert.Equal(1f, text.color.a);
            // A spawn while that one is out must build a new copy.
            Assert.NotSame(again, m_factory.SpawnEntity<ScoreEntity>(EntityType.Type.BubbleScore));
        }

        [Fact]
        public void ScoreTextsOutliveTheirFadeOrRiseOnlyAsLongAsTheyAreSpawned()
        {
            BucketScoreEntity prefab = Prefab<BucketScoreEntity>();
            Set(prefab, "textMesh", Make<TextMeshPro>("Text", prefab.transform));
            Set(prefab, "scaleAnimation", prefab.gameObject.AddComponent<Animation>());
            // fadeOutDuration 0.3 and moveInDuration 0.2 go into private fields of the prefab.
            Set(prefab, "fadeOutDuration", 0.3f);
            Set(prefab, "moveInDuration", 0.2f);
            var bucket = m_factory.SpawnEntity<BucketScoreEntity>(EntityType.Type.BucketScore);
            int gone = 0;
            bucket.OnScoreDespawnEvent += () => gone++;
            // 2.1 s after PlayAnim, the bucket score is fading out.
            bucket.PlayAnim();
            Run(2.1f);
            Assert.True(bucket.IsInFadeOut());
            // A new score while fading: the fade is undone and the countdown starts again.
            bucket.PlayAnim();
            // 1.5 s after the second PlayAnim it is still spawned, not yet reported gone, and at
            // full alpha. One more second and it has despawned, raising OnScoreDespawnEvent
            // exactly once.
            Run(1.5f);
            Assert.True(bucket.IsSpawn && gone == 0);
            Assert.Equal(1f, bucket.GetComponentInChildren<TextMeshPro>().color.a);
            Run(1f);
            Assert.False(bucket.IsSpawn);
            Assert.Equal(1, gone);

            BubbleScoreEntity rise = Prefab<BubbleScoreEntity>();
            Set(rise, "textMesh", Make<TextMeshPro>("Text", rise.transform));
            // duration 0.5, delay 0.2 and yDelta 1 shape the rise.
            Set(rise, "duration", 0.5f);
            Set(rise, "delay", 0.2f);
            Set(rise, "yDelta", 1f);
            var score = m_factory.SpawnEntity<BubbleScoreEntity>(EntityType.Type.BubbleScore);
            // The end of the score's animation (its animation event).
            score.OnAnimOver();
            Run(0.3f);
            // 0.3 s into the rise, a despawn request is still accepted.
            Assert.True(score.Despawn());
            Run(0.1f);
            // 0.1 s later the same object comes back from the pool. For the next second it must
            // neither despawn nor move its text, so the rise from its first life no longer acts on
            // it.
            Assert.Same(score, m_factory.SpawnEntity<BubbleScoreEntity>(EntityType.Type.BubbleScore));
            Run(1f);
            Assert.True(score.IsSpawn && score.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, score.GetComponentInChildren<TextMeshPro>().transform.localPosition);
        }

        [Fact]
        public void PointForceAppliedAgainRunsItsLastTimeAndFinishesOnce()
        {
            Prefab<PointForceEntity>();
            var force = m_factory.SpawnEntity<PointForceEntity>(EntityType.Type.PointForce);
            int finished = 0;
            force.m_onForceFinish += () => finished++;
            // A 0.2 s force is applied, then 0.1 s later a 0.5 s one. At 0.4 s the first force
            // would be over, but the entity is still spawned and enabled with no finish. At 0.9 s,
            // past the second force's end at 0.6 s, it has despawned and finished once.
            force.ApplyForce(10f, 0.2f);
            Run(0.1f);
            force.ApplyForce(10f, 0.5f);
            Run(0.3f);
            Assert.True(force.IsSpawn && force.enabled && finished == 0);
            Run(0.5f);
            Assert.False(force.IsSpawn);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void TheFlyingStarLetsGoOfTheStarOnceItLands()
        {
            var scene = PlayLevel(1);
            // 100 points are expected to earn the first bar star, and the flying star is found one
            // second later.
            scene.scoreManager.AddScore(100);
            Run(1f);
            var star = Object.FindObjectOfType<GetStarEntity>();
            Run(2.5f);
            NoErrors();
            Assert.True(scene.playSceneUI.uiProgressBar.barStars[0].IsImageOn);
            Assert.False(star.IsSpawn);
            // No tween drives the pooled star any more.
            star.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30));
            Run(0.5f);
            // The angle is compared to three decimals, so the 30 degrees set above must hold after
            // half a second.
            Assert.Equal(30f, star.transform.localRotation.eulerAngles.z, 3);
        }

        [Fact]
        public void DespawnWaitsAFrameRefusesASecondOrLateRequestAndUnknownTypesGiveNull()
        {
            var particle = Prefab<ParticleEntity>();
            // The particle prefab's private type field decides which EntityType it serves.
            Set(particle, "type", EntityType.Type.Particle_Ice_Break);

            var entity = m_factory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Ice_Break);
            // The first request is accepted. A second one, whatever its delays, is refused while
            // the first is pending.
            Assert.True(entity.Despawn());
            Assert.False(entity.Despawn(5f, 5f));
            Assert.True(entity.gameObject.activeSelf);
            // The despawn lands one frame later, when the entity is hidden and out of the spawned
            // state.
            Engine.Frame();
            Assert.False(entity.gameObject.activeSelf || entity.IsSpawn);
            Engine.Frame();
            // Back in the pool: a late request (a sound's end after its timer) is refused, so it is pooled once.
            Assert.False(entity.Despawn(0f, 0f));
            // The entity is reused once; the pool is then empty, and the second spawn makes a new
            // copy.
            Assert.Same(entity, m_factory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Ice_Break));
            Assert.NotSame(entity, m_factory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Ice_Break));

            // No prefab serves Particle_Thunder, so the spawn gives null and logs the type name.
            Assert.Null(m_factory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Thunder));
            Assert.Contains("Particle_Thunder", Log.ToString());
        }

        [Fact]
        public void AlphaPlaneFadesInStaysFadesOutAndReturnsToThePool()
        {
            var camera = Make<Camera>("Camera");
            camera.gameObject.tag = "MainCamera";
            // The camera is at z -10. The plane is expected on the camera's x and y at z -4, six
            // units in front of it.
            camera.transform.position = new Vector3(1, 2, -10);
            AlphaPlane prefab = Prefab<AlphaPlane>();
            Set(prefab, "_meshRender", prefab.gameObject.AddComponent<MeshRenderer>());
            Set(prefab, "_meshFilter", prefab.gameObject.AddComponent<MeshFilter>());
            Set(prefab, "_material", new Material(Shader.Find("Sprites/Default")));

            var plane = m_factory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane);
            var renderer = plane.GetComponent<MeshRenderer>();
            Assert.False(renderer.enabled);
            Assert.Equal(new Vector3(1, 2, -4), plane.transform.position);
            Assert.Equal(10f * camera.aspect, plane.planeWidth, 3);

            // The renderer stays off until PlayAnim. The alpha is between 0.05 and 0.35 while
            // rising at 0.5 s, holds at 100/255 (about 0.39) at 1.5 s, and is between 0.05 and
            // 0.35 again while falling at 2.5 s. It reaches 0 at 3.1 s, when the plane is back in
            // the pool.
            plane.PlayAnim();
            Assert.True(renderer.enabled);
            Run(0.5f);
            Assert.InRange(renderer.material.color.a, 0.05f, 0.35f);
            Run(1f);
            Assert.Equal(100f / 255, renderer.material.color.a, 3);
            Run(1f);
            Assert.InRange(renderer.material.color.a, 0.05f, 0.35f);
            Assert.True(plane.gameObject.activeSelf);
            Run(0.6f);
            Assert.Equal(0f, renderer.material.color.a, 3);
            Assert.False(plane.gameObject.activeSelf || plane.IsSpawn);
            Assert.Same(plane, m_factory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane));
        }

        [Fact]
        public void BalloonRisesOnceReleasedAndReturnsAboveItsHeight()
        {
            BalloonEntity prefab = Prefab<BalloonEntity>();
            Set(prefab, "_spriteRender", prefab.gameObject.AddComponent<SpriteRenderer>());
            Set(prefab, "_rigidBody2d", prefab.gameObject.AddComponent<Rigidbody2D>());
            // An upward force of 20 acts on the rigidbody, yet the balloon must not move before
            // release.
            Set(prefab, "_constantForce", new Vector2(0, 20));

            var balloon = m_factory.SpawnEntity<BalloonEntity>(EntityType.Type.Balloon);
            balloon.SetColor(BalloonEntity.Color.Blue);
            // Once the balloon rises above the despawn height of 2, it is pooled with its sprite
            // cleared, and the despawn count is back to 0.
            balloon.m_despawnHeight = 2f;
            Run(0.5f);
            Assert.Equal(0f, balloon.transform.position.y);

            balloon.ReleaseBalloon();
            Run(0.3f);
            Assert.True(balloon.transform.position.y > 0 && balloon.IsSpawn);
            Run(1f);
            Assert.True(balloon.transform.position.y > 2f);
            Assert.False(balloon.gameObject.activeSelf || balloon.IsSpawn);
            Assert.Null(balloon.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(0, m_factory.GetDespawnCount());
        }
    }
}
