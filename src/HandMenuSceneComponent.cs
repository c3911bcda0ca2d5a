/*
 * Ties the palm-up hand constraint on the HandMenu entity to the EnvMove entity. EnvMove is shown
 * when a hand first appears and Env is currently displayed, and hidden when the last hand is lost.
 * The start hook binds the constraint and registers the listeners.
 */
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.Utilities.Solvers;
using UnityEngine;

public class HandMenuSceneComponent : SceneComponent
{
    private HandConstraintPalmUp handConstraintPalmUp;
    
    public override void StartComponent()
    {
        // Must run before OnAddListener, because both listener methods dereference this field.
        handConstraintPalmUp = GetEntity<HandConstraintPalmUp>("HandMenu");
        OnAddListener();
    }

    public override void EndComponent()
    {
        
    }

    /// <summary>
    /// 对监听事件进行赋值
    /// </summary>
    [AddListenerEvent]
    void OnAddListener()
    {
        handConstraintPalmUp.OnFirstHandDetected.AddListener(OnFirstHandDetected);
        //手丢失监听
        handConstraintPalmUp.OnLastHandLost.AddListener(OnLastHandLost);
    }

    /// <summary>
    /// Hides EnvMove regardless of Env's state.
    /// </summary>
    private void OnLastHandLost()
    {
        DisplayEntity(false,"EnvMove");
    }

    private async void  OnFirstHandDetected()
    {
        // EnvMove is only shown while Env is displayed, so a hand appearing with Env hidden
        // changes nothing.
        if (GetEntityState("Env"))
        {
            DisplayEntity(true,"EnvMove");
        }
       
    }
       
    /// <summary>
    /// 对监听事件进行移除
    /// </summary>
    [AddListenerEvent]
    void OnRemoveListener()
    {
        // Removal works because these method groups make delegates equal to the ones added in
        // OnAddListener.
        handConstraintPalmUp.OnFirstHandDetected.RemoveListener(OnFirstHandDetected);
        //手丢失监听
        handConstraintPalmUp.OnLastHandLost.RemoveListener(OnLastHandLost);
    }

    
     //第一次扫描到的二维码
     public void FirstScan(string scanContent)
     {
     
     }
     
     //后面识别到的二维码
     public void UpdateScan(string scanContent)
     {
         
     }
     
     //是否正确识别到二维码
     public void IsRecogniszeSucceed(bool isRecogniszeSucceed)
     {
      
     }
     
     //二维码内容
     public void QRContent(string QRContent)
     {
       
     }
}
