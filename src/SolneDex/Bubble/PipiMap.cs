/*
 * Keeps the scene's level maps keyed by their mapIndex and reports which of them intersect given
 * bounds. It also saves and restores the map scroller's vertical container position through
 * PlayerPrefs and removes inactive background and spine children. loadLevelMaps must run before
 * levelMaps, getMapBackground or getIntersectLevelMap have anything to work with. MapScroller
 * reads getRecordPos in its init and restrictedLength when limiting drags.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolneDex.Bubble
{
    public class PipiMap : MonoBehaviour
    {
        private static readonly string RECORD_POS_KEY = PlayerPropertyKey.MAP_SCROLL_POS_KEY;
        public Vector2 mapSize
        {
            get
            {
                return new Vector2(mapWidth, mapHeight);
            }
        }
        /// <summary>
        /// Keyed by each map's mapIndex; a later map with the same index replaces the earlier one.
        /// </summary>
        private Dictionary<int, PipiLevelMap> _maps = new Dictionary<int, PipiLevelMap>();
        public Dictionary<int, PipiLevelMap> levelMaps
        {
            get
            {
                return this._maps;
            }
        }
        public float mapWidth;
        public float mapHeight;


        public void deleteUnVisibleObj()
        {
            this.deleteObjByType<MapBackground>();
            this.deleteObjByType<LevelSpineItem>();
        }

        /// <summary>
        /// delete unvisible obj
        /// </summary>
        /// <typeparam name="TLevelType"></typeparam>
        private void deleteObjByType<TLevelType>()
        {
            var count = 0;
            // includeInactive is true so that inactive children are found. Results that are not
            // MonoBehaviours fail the cast below and are skipped.
            var objs = this.gameObject.GetComponentsInChildren<TLevelType>(true);

            for (var i = 0; i < objs.Length; i++)
            {
                var levelEntity = objs[i] as MonoBehaviour;
                if (levelEntity != null)
                {
                    var curObj = levelEntity.gameObject;
                    if (!curObj.activeSelf)
                    {
                        // Destroys the whole GameObject immediately, together with its children.
                        GameObject.DestroyImmediate(curObj);
                        count++;
                    }
                }

            }
        }
        public void recordContentPos(Vector3 pos)
        {
            // Only the y of the container position computed for pos is stored. If that position
            // falls outside getCenterPosFormPos's range, the container's current y is stored.
            var destPos = this.mMapScroller.getCenterPosFormPos(pos);

            PlayerPrefs.SetFloat(RECORD_POS_KEY, destPos.y);
        }


        public Vector3 getRecordPos()
        {
            var container = this.mMapScroller.container;
            // With no saved value, the container's current y is returned, so the container does
            // not move.
            var y = PlayerPrefs.GetFloat(RECORD_POS_KEY, container.transform.position.y);
            return new Vector3(container.transform.position.x, y, container.transform.position.z);
        }



        public void loadLevelMaps()
        {
            // Only active objects tagged Map are found, and each one must carry a PipiLevelMap,
            // because its mapIndex is read without a null check.
            var maps = GameObject.FindGameObjectsWithTag("Map");
            foreach (var map in maps)
            {
                var pipilevelMap = map.GetComponent<PipiLevelMap>();
                this._maps[pipilevelMap.mapIndex] = pipilevelMap;

            }
        }


        public MapBackground getMapBackground(int mapIndex)
        {
            PipiLevelMap result;
            if (this._maps.TryGetValue(mapIndex, out result))
            {
                return result.mapBackground;
            }
            return null;
        }

        /// <summary>
        /// The overshoot distance, in world units, at which MapScroller refuses further drag steps.
        /// </summary>
        public float getRestrictedLength()
        {
            return this.restrictedLength;
        }

        public float restrictedLength;
        public int selectLevel
        {
            get { return this._selectedLevelIndex; }
            set { this._selectedLevelIndex = value; }
        }

        public MapScroller mMapScroller;

        private int _selectedLevelIndex = 1;

        /// <summary>
        /// Returns the keys of all maps whose world bounds intersect b, or an empty array when none
        /// do.
        /// </summary>
        public int[] getIntersectLevelMap(Bounds b)
        {

            var result = new List<int>();
            foreach (var v in this._maps)
            {
                var map = v.Value;
                var mapBounds = map.getBoundsWorld();

                if (b.Intersects(mapBounds))
                {
                    result.Add(v.Key);
                }
            }

            return result.ToArray();
        }
    }
}
