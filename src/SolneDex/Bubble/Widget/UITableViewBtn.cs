/*
 * A tab button that shows selectImage while selected. Once Init has linked it, it forwards clicks
 * with its tableBtnType to that UITableView; before Init, clicks do nothing. Init falls back to
 * the button's own Image when none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{ 
    public class UITableViewBtn : MonoBehaviour
    {
        public UITableView.TableType tableBtnType;
        /// <summary>
        /// btn 被選中時 enable or disable
        /// </summary>
        public Image selectImage;

        UITableView m_TableView;

        public void setSelected(bool selected)
        {
            this.selectImage.enabled = selected;
        }

        public void Init(UITableView tv)
        {
            if(this.selectImage == null)
            {
                this.selectImage = this.GetComponent<Image>();
            }
            this.m_TableView = tv;
        }

        public void OnTableViewBtnClicked()
        {
            if(this.m_TableView != null)
            {
                this.m_TableView.OnTableBtnClicked(tableBtnType);
            }
        }
    }
}
