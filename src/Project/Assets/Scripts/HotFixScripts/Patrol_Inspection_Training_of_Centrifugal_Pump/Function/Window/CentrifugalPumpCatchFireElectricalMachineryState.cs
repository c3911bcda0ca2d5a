using VallezaFramework;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireElectricalMachineryState : BaseWindow
{
    private TextMeshProUGUI _electricalMachineryStateContent;

    public override void Init()
    {
    }

    protected override void InitView()
    {
        BindUi(ref _electricalMachineryStateContent, "ElectricalMachineryStateContent");
    }

    protected override void InitListener()
    {
    }

    [AddListenerEvent]
    private void Close()
    {
        _electricalMachineryStateContent.text = "电机状态:关闭";
    }
}
