/*
 * Holds the drill's score and upload state and sends the score to CloudPlatform. SetScore,
 * GetScore and the two flag getters are exposed through AddListenerEvent to the other scene
 * components. OnSubmit moves the state from idle to submitting, and on success to submitted,
 * swapping the waiting, completed and score windows as it goes.
 */
using System;
using VallezaFramework;
using UnityEngine;

// 离心泵着火反事故演练场景-上传成绩
public class CentrifugalPumpCatchFireSubmitSceneComponent : SceneComponent
{
    /// <summary>
    /// accidentIndex, maxScore, accidentName and score are all sent as strings with the upload.
    /// </summary>
    public int accidentIndex;
    public string accidentName;
    public int maxScore;
    public float score;
    // 是否正在提交成绩
    public bool isSubmiting;
    // 是否已经提交完成
    public bool istSubmitOver;

    /// <summary>
    /// 激活组件
    /// </summary>
    public override void StartComponent()
    {
    }
    /// <summary>
    /// 组件失效
    /// </summary>
    public override void EndComponent()
    {
    }

    /// <summary>
    /// 设置当前成绩
    /// </summary>
    [AddListenerEvent]
    private void SetScore(float score)
    {
        this.score = score;
    }
    /// <summary>
    /// 获得当前成绩
    /// </summary>
    /// <returns></returns>
    [AddListenerEvent]
    private float GetScore()
    {
        return score;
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
    private async Cysharp.Threading.Tasks.UniTask OnSubmit()
    {
        HideAllView();
        HideView(typeof(EnvMove));
        ShowView(typeof(CentrifugalPumpCatchFireSubmitScore));
        isSubmiting = true;
        var result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId, accidentIndex.ToString(),
            maxScore.ToString(), accidentName, score.ToString());
        // Only the exact reply success ends the upload. Any other result waits one second and
        // calls OnSubmit again, which keeps isSubmiting true and shows the waiting window again.
        if (result == "success")
        {
            HideView(typeof(CentrifugalPumpCatchFireSubmitScore));
            ShowView(typeof(CentrifugalPumpCatchFireSubmitScoreCompleted));
            await Cysharp.Threading.Tasks.UniTask.Delay(TimeSpan.FromSeconds(1));
            HideView(typeof(CentrifugalPumpCatchFireSubmitScoreCompleted));
            ShowView(typeof(CentrifugalPumpCatchFireScore));
            Debug.Log("上传成功");
            isSubmiting = false;
            istSubmitOver = true;
        }
        else
        {
            Debug.Log("上传失败");
            await Cysharp.Threading.Tasks.UniTask.Delay(TimeSpan.FromSeconds(1));
            OnSubmit();
        }

        // Runs after either branch, so a failed attempt logs its result only after the retry has
        // started.
        Debug.Log(result);
    }
}
