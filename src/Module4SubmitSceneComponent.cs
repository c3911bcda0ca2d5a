/*
 * Holds the module 4 assessment item data and submission flags, and uploads the score. Callers
 * check GetIsSubmiting and GetIsSubmitOver before calling OnSubmit, so a submit is not started
 * twice. OnSubmit shows the waiting panel and sets the in-progress flag. It then sends the record
 * id, item index, maximum score, item name and current score to CloudPlatform.ExpStep. On
 * "success" it shows the completed panel for one second, then the score panel, and sets the flags.
 * Any other result waits one second and submits again.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using System;

/// <summary>
/// 模块四的结束场景
/// </summary>
public class Module4SubmitSceneComponent : SceneComponent
{
    /// <summary>
    /// 当前考核项索引
    /// </summary>
    public int accidentIndex;

    /// <summary>
    /// 当前考核项的名称
    /// </summary>
    public string accidentName;

    /// <summary>
    /// 最大分数
    /// </summary>
    public int maxScore;

    /// <summary>
    /// 成绩
    /// </summary>
    public float score;

    /// <summary>
    /// 正在提交成绩中
    /// </summary>
    public bool isSubmiting = false;

    /// <summary>
    /// 提交成绩完成
    /// </summary>
    public bool istSubmitOver = false;

    public override void StartComponent()
    {

    }

    public override void EndComponent()
    {
    }


    /// <summary>
    /// 设置成绩
    /// </summary>
    /// <param name="score"></param>
    [AddListenerEvent]
    private void SetScore(float score)
    {
        // GetScore reads the inspection table, not this field, so the stored value does not reach
        // the upload or the score panel.
        this.score = score;
    }

    /// <summary>
    /// 获取成绩
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    private float GetScore()
    {
        // The score is read from inspectionTable3 on every call, so the upload and the score panel
        // both use its value at the time of the call.
        return ListenerFrameComponent.Instance.inspectionTable3.Score();
    }

    /// <summary>
    /// 获取最大分数
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    public int GetMaxScore()
    {
        return maxScore;
    }

    /// <summary>
    /// 获取提交是否在进行中
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    private bool GetIsSubmiting()
    {
        return isSubmiting;
    }

    /// <summary>
    /// 获取提交是否已完成
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    private bool GetIsSubmitOver()
    {
        return istSubmitOver;
    }

    /// <summary>
    /// 提交成绩
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    private async UniTask OnSubmit()
    {
        HideAllView();
        HideView(typeof(EnvMove));
        ShowView(typeof(Module4SubmitScore));
        // The flag is set before the upload awaits and stays true through every retry until a
        // success clears it.
        isSubmiting = true;

        // Index, maximum and score are sent as strings. Only the exact reply "success" counts as
        // accepted.
        string result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId, accidentIndex.ToString(), maxScore.ToString(), this.accidentName, GetScore().ToString());
        if (result == "success")
        {
            HideView(typeof(Module4SubmitScore));
            ShowView(typeof(Module4SubmitScoreCompleted));
            await UniTask.Delay(TimeSpan.FromSeconds(1));
            HideView(typeof(Module4SubmitScoreCompleted));
            ShowView(typeof(Module4Score));//到分数面板
            UnityEngine.Debug.Log("上传成功" );
            // Setting both flags lets the hand menu's Return leave the scene on its next press.
            istSubmitOver = true;
            isSubmiting = false;
        }
        else
        {
            UnityEngine.Debug.Log("上传失败");
            await UniTask.Delay(TimeSpan.FromSeconds(1));
            // The retry is started but not awaited, and there is no attempt limit. It re-hides all
            // windows, re-shows the waiting panel and repeats every second until the reply is
            // "success".
            OnSubmit();
        }

        // On failure, this log line runs after the retry has already been started.
        UnityEngine.Debug.Log(result);
    }
}
