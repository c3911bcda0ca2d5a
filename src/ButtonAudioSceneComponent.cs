/*
 * Plays the MRTK press and release clips through the shared audio frame component's effect
 * channel. The select views call these two methods from their button handlers, and the start and
 * end hooks do nothing.
 */
using VallezaFramework;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;


    public class ButtonAudioSceneComponent : SceneComponent
    {
        public AudioClip MRTK_ButtonPress;
        public AudioClip MRTK_ButtonUnpress;
        public override void StartComponent()
        {
            
        }

        public override void EndComponent()
        {
            
        }


        [AddListenerEvent]
        public void PlayButtonPressAudio()
        {
            AudioFrameComponent.Instance.PlayEffectAudio(MRTK_ButtonPress);
        }

        [AddListenerEvent]
        public void PlayButtonUnpressAudio()
        {
            AudioFrameComponent.Instance.PlayEffectAudio(MRTK_ButtonUnpress);
        }

      
    }
