/*
 * Animates a lava blob on a textured quad: the shader blends from one texture in lavaTexList to
 * the next through its _T value, pair by pair over _duration seconds after _animStartDelay, then
 * waits _dropDelay and lets the Rigidbody2D fall with a sideways kick and spin. Reset restores the
 * first blend and holds the body kinematic; PlayAnim starts the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    [ExecuteInEditMode]
    public class LavaEffectEntity : EntityBase
    {

        [SerializeField]
        private List<Texture2D> lavaTexList;

        [SerializeField]
        private Material _material;

        private int _timeName;
        private int _tex2Name;


        [SerializeField]
        private float _duration;

        private float _curAnimTime;

        [SerializeField]
        private float _torque;

        [SerializeField]
        private float _force;

        [SerializeField]
        private Rigidbody2D _phsicsBody;


        [SerializeField]
        private float _animStartDelay;
        [SerializeField]
        private float _dropDelay;


        [SerializeField]
        private MeshRenderer _meshRender;


        public override EntityType.Type entityType { get { return EntityType.Type.LavaEffect; } }


        protected override void Awake()
        {
            base.Awake();

            // Runs in the editor too because of ExecuteInEditMode, so the quad exists before play.
            if (lavaTexList.Count > 0)
            {
                SetupMesh();
            }
        }
        public void SetupMesh()
        {
            Texture2D exampleTex = lavaTexList[0];
            // At 100 pixels per unit, a 200x100 texture gives a quad 2 units along x and 1 along y.
            float width = exampleTex.width / 100f;
            float height = exampleTex.height / 100f;
            MeshFilter _meshFilter = GetComponent<MeshFilter>();
            // An existing mesh is kept, so the quad is built once per filter.
            if (_meshFilter.sharedMesh != null)
            {
                return;
            }
            _meshFilter.sharedMesh = new Mesh();
            Mesh mesh = _meshFilter.sharedMesh;

            Vector3[] vts = new Vector3[]
            {
                new Vector3(-width/2.0f,-height/2.0f,0),
                new Vector3(-width/2.0f,height/2.0f,0),
                new Vector3(width / 2.0f, height / 2.0f, 0),
                new Vector3(width / 2.0f, -height / 2.0f, 0)
            };

            // Two triangles over corners 0-1-2 and 0-2-3 cover the quad; the UVs below map each
            // corner to the matching texture corner.
            int[] tris = new int[]
            {
                0,1,2,
                0,2,3
            };

            Vector2[] uvs = new Vector2[]
            {
                new Vector2(0,0),
                new Vector2(0,1),
                new Vector2(1,1),
                new Vector2(1,0)
            };

            mesh.vertices = vts;
            mesh.triangles = tris;
            mesh.uv = uvs;
            mesh.RecalculateNormals();
            _meshRender.material = _material;
        }

        public override void Reset()
        {
            base.Reset();

            DefaultRender();
            _phsicsBody.isKinematic = true;
        }

        private void DefaultRender()
        {
            // Reading .material gives this renderer its own material copy, so changing _T and
            // _Tex2 here leaves other lava entities alone; lavaTexList needs at least two textures
            // for this step.
            _timeName = Shader.PropertyToID("_T");
            _tex2Name = Shader.PropertyToID("_Tex2");
            _meshRender.material.mainTexture = lavaTexList[0];
            _meshRender.material.SetFloat(_timeName, 0);
            _meshRender.material.SetTexture(_tex2Name, lavaTexList[1]);

        }

        public void PlayAnim()
        {
            // With fewer than two textures there is no pair to blend, so nothing plays and the
            // body never drops.
            if (lavaTexList.Count <= 1)
                return;
            StartCoroutine(_playAnim(_animStartDelay));
           
        }

        IEnumerator _playAnim(float delay)
        {
            yield return new WaitForSeconds(delay);

            _curAnimTime = 0;
            // Example: _duration 2 with 5 textures gives 4 blends of 0.5 seconds each.
            float perTextDuration = _duration / (lavaTexList.Count - 1);

            for (int index = 0; index < lavaTexList.Count - 1; )
            {
                // index is advanced here, so passes blend textures 0→1, 1→2 and so on up to the
                // last.
                Texture2D texA = lavaTexList[index++];
                Texture2D texB = lavaTexList[index];
                _meshRender.material.SetTexture(_tex2Name, texB);
                _meshRender.material.mainTexture = texA;
                float curTexDuration = 0;
                while (curTexDuration <= perTextDuration)
                {
                    curTexDuration += Time.deltaTime;
                    _curAnimTime += Time.deltaTime;
                    // t climbs from near 0 and may slightly pass 1 on the final frame, since the
                    // loop runs while elapsed time is still at or below the target.
                    float t = curTexDuration / perTextDuration;
                    _meshRender.material.SetFloat(_timeName, t);
                    yield return null;
                }
            }
            yield return new WaitForSeconds(_dropDelay);


            _phsicsBody.isKinematic = false;
            // Random.Range with ints excludes 1, giving -1 or 0, and Mathf.Sign turns 0 into 1, so
            // the push goes left or right.
            float dir = Mathf.Sign(UnityEngine.Random.Range(-1, 1));


            _phsicsBody.AddForce(new Vector2(_force * dir, 0), ForceMode2D.Impulse);
            _phsicsBody.AddTorque(dir * _torque, ForceMode2D.Impulse);




        }
    }
}
