/*
 * Places the level's walls and edge triggers once a level loads, then publishes
 * OnEnvColliderSetupEvent. Left and right walls are vertical edges at the play area's world x
 * bounds, the top wall sits one cell radius above the roof, and a level bottom trigger lies one
 * unit below the play area. Wheel mode also enables left, right, top and bottom triggers. A
 * trigger hit kills an attached, visible bubble as a wall hit. The body starts unsimulated, and
 * enableCollision switches it.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play{
	public class EnvColliderManager : MonoBehaviour {

        /// <summary>
        /// Set in Awake, so the most recently awakened instance wins.
        /// </summary>
        public static EnvColliderManager Instance { get; protected set; }
		public EdgeCollider2D leftTrigger;
		public EdgeCollider2D rightTrigger;	
		public EdgeCollider2D topTrigger;
		public EdgeCollider2D bottomTrigger;
		
		public WallEntity leftWall, rightWall, topWall;
		public EdgeCollider2D levelBottomTrigger;
			
		private GamePlayScene _playScene;
        private Rigidbody2D physicsBody;

        void Awake()
        {
            Instance = this;
        }

		void Start(){
			_playScene = GamePlayScene.Instance;
            physicsBody = GetComponent<Rigidbody2D>();
            // Colliders attached to an unsimulated body take no part in physics, so they report
            // nothing until enableCollision is set.
            physicsBody.simulated = false;

            _playScene.OnEvent<OnLevelLoadedEvent>().Subscribe(onLevelLoaded);

        }

        void onLevelLoaded(OnLevelLoadedEvent e)
        {
            SetupCollider();
        }

		void SetupCollider(){
			//get level roof
            float roofHeight = _playScene.gameLevel.RoofHeightInBubbleObject + _playScene.gameLevel.cellRadius;
			GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
			DebugUtils.assert(walls.Length == 3, string.Empty);			
			Rect levelPlayArea = _playScene.gameLevel.m_playArea;
			// Only the position is moved into world space; Rect keeps its size, so xMax shifts
			// with it.
			levelPlayArea.position = _playScene.gameLevel.transform.TransformPoint(levelPlayArea.position);
			// lMax is the left edge x and rMax the right edge x.
			float lMax = levelPlayArea.xMin;
			float rMax = levelPlayArea.xMax;
			// Side edges span 100 units, from 50 above to 50 below their object's origin.
			float high = 50f;
			float low = -50f;
            bool isWheelMode = (_playScene.gameMode.mode == LevelDefinition.GameMode.WHEEL);

			//setup left right wall
			EdgeCollider2D lwEdge = leftWall.m_edgeCollider2D;
			lwEdge.points = new Vector2[]{new Vector2(0f, high), new Vector2(0f, low)};
			leftWall.transform.localPosition = new Vector2( lMax, 0f);
			EdgeCollider2D ltgEdge = leftTrigger;
            // Side triggers are enabled only in wheel mode but are positioned either way.
            ltgEdge.enabled = isWheelMode;
			ltgEdge.points = new Vector2[]{new Vector2(0f, high), new Vector2(0f, low)};
			leftTrigger.transform.localPosition = new Vector2(lMax, 0f);
			
			EdgeCollider2D rwEdge = rightWall.m_edgeCollider2D;
			rwEdge.points = new Vector2[]{new Vector2(0f, high), new Vector2(0f, low)};
			rightWall.transform.localPosition = new Vector2(rMax, 0f);
			EdgeCollider2D rtgEdge = rightTrigger;
            rtgEdge.enabled = isWheelMode;
			rtgEdge.points = new Vector2[]{new Vector2(0f, high), new Vector2(0f, low)};
			rightTrigger.transform.localPosition = new Vector2(rMax, 0f);
			
			//setup top
			EdgeCollider2D twEdge = topWall.m_edgeCollider2D;
			twEdge.points = new Vector2[]{new Vector2(lMax, 0f), new Vector2(rMax, 0f) };
			topWall.transform.localPosition = new Vector2(0f, roofHeight);
            // Whether the roof bounces bubbles comes from the game mode.
            topWall.m_canBounce =  _playScene.gameMode.m_roofCanBounce;

			EdgeCollider2D ttgEdge = topTrigger;
            if (isWheelMode)
            {
                ttgEdge.enabled = true;
                ttgEdge.points = new Vector2[]{new Vector2(lMax, 0f), new Vector2(rMax, 0f) };
                // In wheel mode the top trigger sits at the scroll's roof limit plus a cell
                // radius, not at the roof.
                topTrigger.transform.localPosition = new Vector2(0f, (_playScene.levelScroll.roofLimitedHeight + _playScene.gameLevel.cellRadius));
            } else {
                ttgEdge.enabled = false;
            }
			//top trigger if is WheelMode... open it
			
			//setup bottom
			EdgeCollider2D lbEdge = levelBottomTrigger;
			lbEdge.points = new Vector2[]{new Vector2(lMax, 0f), new Vector2(rMax, 0f)};
			// The level bottom trigger is always on, one unit below the play area; the wheel-mode
			// bottom trigger sits exactly on its lower edge.
			levelBottomTrigger.transform.localPosition = new Vector2(0f, levelPlayArea.yMin - 1f);
			EdgeCollider2D btEdge = bottomTrigger;
            btEdge.enabled = isWheelMode;
			btEdge.points = new Vector2[]{new Vector2(lMax, 0f), new Vector2(rMax, 0f)};
			bottomTrigger.transform.localPosition = new Vector2(0f, levelPlayArea.yMin);
			
			_playScene.Publish(new OnEnvColliderSetupEvent());
		}

        void DoCheckTrigger (Collider2D other)
        {
            EntityColliderProxy proxy = other.GetComponent<EntityColliderProxy> ();
            if (proxy == null) {
                // Colliders without a proxy are ignored silently, while proxies of other entity
                // types are logged.
                return;
            }
            if (proxy.entityType != EntityType.Type.BubbleRender) {
                Debug.LogError ("Hit Wrong Bubble " + other);
                return;
            }
            BubbleRender render = proxy.Entity as BubbleRender;
            // Only attached, visible bubbles are killed; detached or hidden ones pass untouched.
            if (render.m_logicDef.IsAttachedAndVisible) {
                render.m_logicDef.m_killable.kill(BubbleHitType.HitByWall, 0f);
            }
        }

        void OnTriggerEnter2D (Collider2D other)
        {
            DoCheckTrigger (other);
        }

        public bool enableCollision {
            // Toggles whether the body and its attached colliders take part in physics.
            get { return physicsBody.simulated; }
            set { physicsBody.simulated = value; }
        }
		
	}
	
}
