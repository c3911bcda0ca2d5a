/*
 * Holds the submission state for module three and uploads the inspection score to CloudPlatform.
 * OnSubmit is invoked from the hand menu's return button and shows, in turn, the waiting window,
 * the completion window and the score window. Meanwhile isSubmiting and istSubmitOver tell the
 * hand menu whether a submission is running or finished.
 */
using System;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using QRCodeSample;
using UnityEngine;

public class Module3SubmitSceneComponent : SceneComponent
{
    /// <summary>
    /// 当前步骤的类型
    /// </summary>
    public int accidentIndex = 0;

    public string accidentName;

    public int maxScore = 0;
    /// <summary>
    /// 当前步骤的分数
    /// </summary>
    public float score = 0;
    /// <summary>
    /// 判断是否正在评分
    /// </summary>
    public bool isSubmiting = false;
    /// <summary>
    /// 判断是否评分结束
    /// </summary>
    public bool istSubmitOver = false;
    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }
    
    /// <summary>
    /// 设置分数
    /// </summary>
    /// <param name="score"></param>
    [AddListenerEvent]
    private void SetScore(float score)
    {
        this.score = score;
    }

    [AddListenerEvent]
    private float GetScore()
    {
        // Reads the score from inspectionTable2; this value is both uploaded and shown in
        // Module3Score.
        return ListenerFrameComponent.Instance.inspectionTable2.Score();
    }

    [AddListenerEvent]
    private bool GetIsSubmiting()
    {
        return isSubmiting;
    }

    [AddListenerEvent]
    private bool GetIsSubmitOver()
    {
        return istSubmitOver;
    }

    [AddListenerEvent]
    private async UniTask OnSubmit()
    {
        
        HideAllView();
        HideView(typeof(EnvMove));
        ShowView(typeof(Module3SubmitScore));
        isSubmiting = true;
        string result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId,accidentIndex.ToString(),maxScore.ToString(),accidentName,GetScore().ToString());
        // Only the exact result "success" counts. Any other result logs, waits one second and
        // calls OnSubmit again, which hides the views and shows the waiting window anew while
        // isSubmiting stays true.
        if (result == "success")
        {
            HideView(typeof(Module3SubmitScore));
            ShowView(typeof(Module3SubmitScoreCompleted));
            await UniTask.Delay(TimeSpan.FromSeconds(1));
            HideView(typeof(Module3SubmitScoreCompleted));
            ShowView(typeof(Module3Score));
            Debug.Log("上传成功");
            // The flags change only after the score window is shown, so until then the hand menu's
            // return button still sees a submission in progress.
            istSubmitOver = true;
            isSubmiting = false;
        }
        else
        {
            Debug.Log("上传失败");
            await UniTask.Delay(TimeSpan.FromSeconds(1));
            OnSubmit();
        }
        Debug.Log(result);
    }
    
    
}
