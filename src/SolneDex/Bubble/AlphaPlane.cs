using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Awake also runs in the editor, so SetupPlane can build the mesh outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class AlphaPlane : EntityBase
    {
        #region Inspector variables
        [SerializeField] private Color color;

        //our 3d plane's material
        [SerializeField] private Material _material;
        [SerializeField]
        private MeshRenderer _meshRender;
        [SerializeField]
        private MeshFilter _meshFilter;

        public float planeWidth = 10;
        public float planeHeight = 20;
        //how transparent should our plane get
        [SerializeField] private float _maxAlpha = 100;
        //how many seconds should it take to get without transparency
        [SerializeField] private float _fadeInDuration = 1;
        //how many seconds should it take to fade out again
        [SerializeField]
        private float _fadeOutDuration = 1;
        //the plane will stay visible for this time
        [SerializeField]
        private float _stayDuration = 1;

        [SerializeField]
        private float _z = -4;

        #endregion

        #region Properties

        public override EntityType.Type entityType
        {
            get { return EntityType.Type.AlphaPlane; }
        }
        #endregion

        #region Unity Callbacks

        protected override void Awake()
        {
            base.Awake();

            SetupPlane();
        }
        
        #endregion

        #region Public Functions

        public void SetColor(Color c)
        {
            // Reading .material gives this renderer its own material copy. PlayAnim resets alpha
            // to 0, so any alpha set here is lost when it runs.
            _meshRender.material.color = c;
        }

        public bool Show
        {
            set { gameObject.SetActive(value); }
            get { return gameObject.activeSelf; }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            
            LayoutAlphaPlane();
            // The plane stays hidden after spawning until PlayAnim turns the renderer on.
            _meshRender.enabled = false;
        }

        /// <summary>
        /// _maxAlpha is on a 0–255 scale, so the default 100 fades to about 0.39 alpha. Every
        /// duration is multiplied by scale, so scale 2 doubles the whole animation.
        /// </summary>
        public void PlayAnim(float scale = 1)
        {
            _meshRender.enabled = true;
            //reset our tween
            _meshRender.material.DOKill();
            // Start from fully transparent even if an earlier fade was killed partway through.
            Color materialColor = _meshRender.material.color;
            materialColor.a = 0;
            _meshRender.material.color = materialColor;

            //fade the material in to the max alpha
            Tweener fadeInTweener = 
                _meshRender.material.DOFade(_maxAlpha / 255, _fadeInDuration * scale);

            //..and back to 0
            Tweener fadeOutTweener =
                _meshRender.material.DOFade(0, _fadeOutDuration * scale);

            //our sequence
            Sequence seq = DOTween.Sequence();

            //first run fadeInTweener and wait the stay duration
            //then run fadeOutTweener
            //OnComplete run OnAnimComplete
            seq.Join(fadeInTweener)
               .AppendInterval(_stayDuration * scale)
               .Append(fadeOutTweener)
               .OnComplete(OnAnimComplete);
        }
        /// <summary>
        /// The plane despawns only after the fade out has finished.
        /// </summary>
        void OnAnimComplete()
        {
            Despawn(0, 0);
        }

        //create the plane mesh programmatically
        //so that it's fluid and compatible with all resolutions
        public void SetupPlane()
        {
            MeshFilter mf = _meshFilter;
            // The mesh is created only once; each call shapes it to the current width and height.
            if (mf.sharedMesh == null)
            {
                //create a mesh
                mf.sharedMesh = new Mesh();
            }
            // Corners run bottom-left, top-left, top-right, bottom-right. Both triangles keep that
            // order so they face the same way.
            Mesh m = mf.sharedMesh;
            //set its vertices
            m.vertices = new[]
            {
                new Vector3(-planeWidth / 2, -planeHeight / 2, 0),
                new Vector3(-planeWidth / 2, planeHeight / 2, 0),
                new Vector3(planeWidth / 2, planeHeight / 2, 0),
                new Vector3(planeWidth / 2, -planeHeight / 2, 0)
            };

            //let's build to triangles
            //which 3 vertices should this triangle use
            //index 0 is the first vertex in our m.vertices array
            m.triangles = new[]
            {
                0, 1, 2,
                0, 2, 3
            };

            //set the UV mapping
            m.uv = new[]
            {
                new Vector2(0, 0),
                new Vector2(0, 1),
                new Vector2(1, 1),
                new Vector2(1, 0)
            };

            // Normals are computed from the triangles, so set them only after the triangles are
            // assigned.
            m.RecalculateNormals();

            //apply our material
            _meshRender.material = _material;
        }

        private void LayoutAlphaPlane()
        {
            Camera cam = Camera.main;
            // orthographicSize is half the view height. Size 5 at a 16:9 aspect gives a 10 x 17.78
            // unit plane. This assumes an orthographic main camera.
            var height = cam.orthographicSize * 2;
            var width = height * cam.aspect;

            var camPos = cam.transform.position;
            // The plane is centred on the camera but kept at the fixed depth _z.
            transform.position = new Vector3(camPos.x, camPos.y, _z);

            planeWidth = width;
            planeHeight = height;
            SetupPlane();
        }

        #endregion
    }
}
