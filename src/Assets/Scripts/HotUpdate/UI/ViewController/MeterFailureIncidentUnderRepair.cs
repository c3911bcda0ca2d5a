/*
 * Repair-progress view of the meter-failure drill. Init registers a task whose first callback
 * resets the counter and text, and UnderRepair cycles one to three dots. UnderRepairEnd hides the
 * view, plays a clip and shows MeterFailureIncidentProcessingCompleted.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
[ViewGenerateScripts("Assets/Scripts/HotUpdate/UI/GenerateCode", "VallezaFramework", "UI")]
public class MeterFailureIncidentUnderRepair : BaseWindow
{
    #region 脚本工具生成的代码

    private TextMeshProUGUI _content;

    protected override void InitView()
    {
        BindUi(ref _content, "Content");
    }


    protected override void InitListener()
    {
    }

    #endregion

    [SerializeField] private float underRepairTime;
    private int count;

    public override void Init()
    {
        // The count argument is underRepairTime divided by the 0.5 interval and truncated to an
        // int, so 3.2 gives 6.
        AddTask("抢修中", 0.5f, (int) (underRepairTime / 0.5f), () =>
        {
            count = 0;
            _content.text = "抢修中";
        }, UnderRepairEnd, UnderRepair);
    }

    private void UnderRepairEnd()
    {
        HideThisView();
        AudioFrameComponent.Instance.PlayEffectAudio("语音播放3");
        ShowView(typeof(MeterFailureIncidentProcessingCompleted));
    }

    private void UnderRepair()
    {
        count++;
        // After the reset, ticks show two, three, then one dot, because count becomes 1, 2, 3.
        if (count % 3 == 0)
        {
            _content.text = "抢修中.";
        }
        else if (count % 3 == 1)
        {
            _content.text = "抢修中..";
        }
        else if (count % 3 == 2)
        {
            _content.text = "抢修中...";
        }
    }
}
