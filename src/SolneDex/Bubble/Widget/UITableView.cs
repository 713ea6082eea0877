/*
 * Drives a tab panel that slides left to open and back to close, with one UITableViewBtn for each
 * TableViewContent, paired by list index. Start checks the pairing, records the start position and
 * hands each button this view. A click selects and resumes the matching content and pauses the
 * others. It opens the panel if closed, or closes it when the tab already shown is clicked again.
 * m_IsAnimming blocks clicks and new tweens while one runs, and m_TableViewVisibled changes only
 * when a tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SolneDex.Bubble.Widget
{ 
    public class UITableView : MonoBehaviour
    {
        /// <summary>
        /// btn types
        /// </summary>
        public enum TableType
        { 
            /// <summary>
            /// rank List
            /// </summary>
            TAB_RATE,
            /// <summary>
            /// Facebook friends
            /// </summary>
            TAB_FACEBOOK,
            /// <summary>
            /// 挑戰
            /// </summary>
            CHALLANGE,
            END,
        };

        /// <summary>
        /// The tab last clicked; clicking it again while the panel is open closes the panel.
        /// </summary>
        TableType m_PrevSelectedType = TableType.TAB_RATE;

        bool m_TableViewVisibled;
        bool m_IsAnimming;

        Vector2 m_orgPos;

        RectTransform m_RectTransform;

        /// <summary>
        /// tableView content list
        /// </summary>
        public List<TableViewContent> tableContentList;
        /// <summary>
        /// tableView button list
        /// </summary>
        public List<UITableViewBtn> tableBtnList;
        /// <summary>
        /// rank view table
        /// </summary>
        [SerializeField]
        RectTransform rightRectTransform;
        /// <summary>
        /// the dim layer for this table
        /// </summary>
        [SerializeField]
        DimLayer m_DimLayer;

        void Start ()
        {
            this.m_TableViewVisibled = false;
            this.m_IsAnimming = false;
            // Buttons and contents are matched by index, so both lists must be nonempty and equal
            // in length; otherwise nothing else is set up.
            if (tableContentList.Count == 0 || tableBtnList.Count != tableContentList.Count)
            {
                Debug.LogError("table view content list count uneq table type enum!");
                return;
            }

            this.m_RectTransform = this.GetComponent<RectTransform>();
            // World position whose x the close tween returns to.
            this.m_orgPos = this.m_RectTransform.position;

            foreach(UITableViewBtn btn in tableBtnList)
            {
                btn.Init(this);
            }

            this.m_DimLayer.Init();

            Debug.Log("rect pos = " + m_RectTransform.position+ " right panel size w = " + rightRectTransform.rect.size.x);
        }

        public void OnTableBtnClicked(TableType type)
        {
            //check in anim btn disable
            if (m_IsAnimming)
            {
                return;
            }

            Transform parentTrans = null;
            for (int i = 0; i < this.tableBtnList.Count;i ++)
            {
                var btn = tableBtnList[i];
                TableViewContent tContent = tableContentList[i];
                // The parent of the first content is the object shown on open and hidden on close.
                if (parentTrans == null)
                {
                    parentTrans = tContent.transform.parent;
                }

                if (btn.tableBtnType != type)
                {
                    btn.setSelected(false); 
                    tContent.OnPause();
                    continue;
                }

                btn.setSelected(true);
                tContent.OnResume();

                // The close tween starts here, but visibility stays true until it completes, so
                // the open branch below is skipped.
                if (type == this.m_PrevSelectedType && m_TableViewVisibled)
                {
                    StartCloseAnim();
                }
            }


            if (!m_TableViewVisibled)
            {                
                parentTrans.gameObject.SetActive(true);
                StartOpenAnim();
            }

            m_PrevSelectedType = type;
        }

        public void StartOpenAnim()
        {
            if (m_TableViewVisibled || m_IsAnimming)
            {
                return;
            }

            this.m_DimLayer.showDim(false, 0.2f);

            m_IsAnimming = true;
            // Slides left by the right panel's rect width divided by 100, so a 400-wide panel
            // moves the view 4 world units.
            var xDiff = this.m_RectTransform.position.x - this.rightRectTransform.rect.size.x / 100;
            Vector3 curPos = this.m_RectTransform.position;
            this.m_RectTransform.DOMove(new Vector3(xDiff , curPos.y , curPos.z), 0.4f).SetEase(Ease.Linear).OnComplete(() => {
                this.m_IsAnimming = false;
                this.m_TableViewVisibled = true;                
            });

        }

        public bool TableViewIsOpened()
        {
            return this.m_TableViewVisibled;
        }

        public void CloseTableView()
        {
            this.StartCloseAnim();
        }

        public void StartCloseAnim(bool closeSelf = false)
        {
            if (!m_TableViewVisibled || m_IsAnimming)
            {
                return;
            }
            m_IsAnimming = true;
            Vector3 curPos = this.m_RectTransform.position;
            // On completion all tabs are deselected and paused and the content parent is hidden;
            // closeSelf also deactivates this object.
            this.m_RectTransform.DOMove(new Vector3(m_orgPos.x, curPos.y, curPos.z), 0.4f).SetEase(Ease.Linear).OnComplete(() => {                
                this.m_DimLayer.hidDim();

                this.m_IsAnimming = false;
                this.m_TableViewVisibled = false;

                Transform parent = null;
                for (int i = 0; i < this.tableBtnList.Count; i++)
                {
                    tableBtnList[i].setSelected(false);
                    tableContentList[i].OnPause();

                    if (parent == null)
                    {
                        parent = tableContentList[i].transform.parent;
                    }
                }
                if (parent != null)
                {
                    parent.gameObject.SetActive(false);
                }
                if (closeSelf)
                {
                    this.gameObject.SetActive(false);
                }
            });
        }
    }
}
