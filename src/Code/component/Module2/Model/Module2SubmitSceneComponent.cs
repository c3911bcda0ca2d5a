/*
 * Holds the submission state for the assessment and uploads the score. OnSubmit switches to a
 * waiting view, sends the record id, accident index, max score, accident name and current score to
 * CloudPlatform.ExpStep, and on a "success" reply shows a completion view for 1000 ms and then the
 * score view. The countdown and the hand menu read isSubmiting and istSubmitOver through the
 * listener methods, so they never start a second submission.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using UnityEngine;

public class Module2SubmitSceneComponent : SceneComponent
{
    public int accidentIndex;

    public string accidentName;

    public int maxScore;

    public float score;

    /// <summary>
    /// True from the start of OnSubmit until an upload succeeds, including while failed uploads are
    /// retried.
    /// </summary>
    public bool isSubmiting;

    public bool istSubmitOver;

    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }

    [AddListenerEvent]
    private void SetScore(float score)
    {
        this.score = score;
    }
    
    [AddListenerEvent]
    private float GetScore()
    {
        // The uploaded and displayed score is read live from the inspection table; the score field
        // written by SetScore is not used here.
        return ListenerFrameComponent.Instance.inspectionTable1.Score();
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
        ShowView(typeof(Module2SubmitScore));
        isSubmiting = true;
        var result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId,
            accidentIndex.ToString(),maxScore.ToString(),accidentName, GetScore().ToString());
        if (result == "success")
        {
            HideView(typeof(Module2SubmitScore));
            ShowView(typeof(Module2SubmitScoreCompleted));
            await UniTask.Delay(1000);
            HideView(typeof(Module2SubmitScoreCompleted));
            ShowView(typeof(Module2Score));
            Debug.Log("上传成功");
            istSubmitOver = true;
            isSubmiting = false;
        }
        else 
        {
            Debug.Log("上传失败");
            await UniTask.Delay(1000);
            OnSubmit();
        }
        Debug.Log(result);
    }
}
