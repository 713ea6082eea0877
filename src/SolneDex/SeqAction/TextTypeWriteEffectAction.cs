/*
 * Types m_content into a UI Text one character per frame and writes the full content on
 * completion, so a skip or timeout shows all of it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.SeqAction
{
    public class TextTypeWriteEffectAction : BaseSequenceAction
    {
        public Text m_text;
        public float m_speed;
        public string m_content;

        int _curIndex;

        protected override void OnStart()
        {
            m_text.enabled = true;
            m_text.text = string.Empty;

            _curIndex = 0;

            base.OnStart();
        }

        protected override void OnUpdate(float dt)
        {
            // Example: "Hi" shows "H", then "Hi", and completes on the third update.
            if( _curIndex < m_content.Length)
            {
                m_text.text += m_content[_curIndex++];
            }
            else
            {
                m_isComplete = true;
            }
        }

        protected override void OnComplete()
        {
            m_text.text = m_content;

            base.OnComplete();
        }
    }
}
