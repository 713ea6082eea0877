/*
 * One-shot sound emitter: Play posts the Fabric event for a sound type on the given object or this
 * one and schedules despawn after 2 seconds, while a finished notification requests despawn at
 * once.
 */
using UnityEngine;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble
{
    public class SfxSoundEntity : EntityBase
    {
		public override EntityType.Type entityType{ get{ return EntityType.Type.SfxSound; } }

        public void SetPositionToAudioListener()
        {
            transform.position = SingletonMonoBehavior<MainAudioListener>.Instance.transform.position;
        }

        public void Play(SfxSoundType type, GameObject fromObject = null)
        {

            string eventName = AudioManager.SfxSoundTypeToEventName(type);

            Fabric.EventManager.Instance.PostEventNotify(eventName, fromObject!=null?fromObject : gameObject, OnEventNotify);

            //播放时间太长，无法判断Sound的播放结束。
            //该解决方案并不完美
            Despawn(2);
        }
        private void OnEventNotify(Fabric.EventNotificationType type, string eventName, object info, GameObject gameObject)
        {
            // Only the finish notification triggers despawn; other notification types are ignored.
            if (type == Fabric.EventNotificationType.OnFinished)
            {
                Despawn();
            }

        }

    }

}
