/*
 * Forwards calls by name to the views and scene components of the running scene, through one
 * shared object reached as Instance. Each field holds a stateless wrapper. Each wrapper method
 * hands ListenerRouter.Invoke three things: a target type, the target method's name as a string,
 * and its own arguments in the same order. Methods that return a value use Invoke<T> with the
 * expected result type. Generic wrappers such as HandMenuListener<T> and
 * SubmitSceneComponentListener<T> are reused across modules: the type argument picks which target
 * receives the call. The compiler never checks these strings, so each must match the target
 * method's name exactly, including spellings such as "GetIsSubmiting".
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// 监听事件(由[AddListenerEvent]方法生成),转发到当前场景的界面或场景组件
    /// </summary>
    public class ListenerFrameComponent
    {
        /// <summary>
        /// Created once when the type loads. The field is not readonly, so assigning a new object
        /// replaces every listener at once.
        /// </summary>
        public static ListenerFrameComponent Instance = new ListenerFrameComponent();

        /// <summary>
        /// Each wrapper is built eagerly here and has no fields of its own. The fields differ only
        /// in which target type their calls name.
        /// </summary>
        public AccountSelectListener accountSelect = new AccountSelectListener();
        public ButtonAudioSceneComponentListener buttonAudioSceneComponent = new ButtonAudioSceneComponentListener();
        /// <summary>
        /// The type argument alone chooses the target. For example,
        /// centrifugalPumpCatchFireElectricalMachineryState.Close() becomes
        /// Invoke(typeof(CentrifugalPumpCatchFireElectricalMachineryState), "Close").
        /// </summary>
        public ElectricalMachineryStateListener<CentrifugalPumpCatchFireElectricalMachineryState> centrifugalPumpCatchFireElectricalMachineryState = new ElectricalMachineryStateListener<CentrifugalPumpCatchFireElectricalMachineryState>();
        /// <summary>
        /// The same HandMenuListener class serves every module's hand menu; only T changes from
        /// field to field.
        /// </summary>
        public HandMenuListener<CentrifugalPumpCatchFireHandMenu> centrifugalPumpCatchFireHandMenu = new HandMenuListener<CentrifugalPumpCatchFireHandMenu>();
        public SubmitSceneComponentListener<CentrifugalPumpCatchFireSubmitSceneComponent> centrifugalPumpCatchFireSubmitSceneComponent = new SubmitSceneComponentListener<CentrifugalPumpCatchFireSubmitSceneComponent>();
        public EnvMoveListener envMove = new EnvMoveListener();
        public HandMenuListener<FlangeLeakHandMenu> flangeLeakHandMenu = new HandMenuListener<FlangeLeakHandMenu>();
        public SubmitSceneComponentListener<FlangeLeakSubmitSceneComponent> flangeLeakSubmitSceneComponent = new SubmitSceneComponentListener<FlangeLeakSubmitSceneComponent>();
        /// <summary>
        /// An inspection table's wrapper takes two type arguments: the table type and the enum of
        /// its item groups. That enum types the first parameter of OnSelect.
        /// </summary>
        public InspectionTableListener<InspectionTable1, InspectionTable1ItemType> inspectionTable1 = new InspectionTableListener<InspectionTable1, InspectionTable1ItemType>();
        public InspectionTableListener<InspectionTable2, InspectionTable2ItemType> inspectionTable2 = new InspectionTableListener<InspectionTable2, InspectionTable2ItemType>();
        public InspectionTableListener<InspectionTable3, InspectionTable3ItemType> inspectionTable3 = new InspectionTableListener<InspectionTable3, InspectionTable3ItemType>();
        public LoginListener login = new LoginListener();
        public HandMenuListener<MeterFailureIncidentHandMenu> meterFailureIncidentHandMenu = new HandMenuListener<MeterFailureIncidentHandMenu>();
        public SubmitSceneComponentListener<MeterFailureIncidentSubmitSceneComponent> meterFailureIncidentSubmitSceneComponent = new SubmitSceneComponentListener<MeterFailureIncidentSubmitSceneComponent>();
        public HandMenuListener<Module2HandMenu> module2HandMenu = new HandMenuListener<Module2HandMenu>();
        public SubmitSceneComponentListener<Module2SubmitSceneComponent> module2SubmitSceneComponent = new SubmitSceneComponentListener<Module2SubmitSceneComponent>();
        public HandMenuListener<Module3HandMenu> module3HandMenu = new HandMenuListener<Module3HandMenu>();
        public SubmitSceneComponentListener<Module3SubmitSceneComponent> module3SubmitSceneComponent = new SubmitSceneComponentListener<Module3SubmitSceneComponent>();
        public HandMenuListener<Module4HandMenu> module4HandMenu = new HandMenuListener<Module4HandMenu>();
        public SubmitSceneComponentListener<Module4SubmitSceneComponent> module4SubmitSceneComponent = new SubmitSceneComponentListener<Module4SubmitSceneComponent>();
        public HandMenuListener<Module5HandMenu> module5HandMenu = new HandMenuListener<Module5HandMenu>();
        public SubmitSceneComponentListener<Module5SubmitSceneComponent> module5SubmitSceneComponent = new SubmitSceneComponentListener<Module5SubmitSceneComponent>();
        public PlayerPosSceneComponentListener playerPosSceneComponent = new PlayerPosSceneComponentListener();
        public SafetyHazardCheckCountListener safetyHazardCheckCount = new SafetyHazardCheckCountListener();
        public SafetyHazardCheckSceneComponentListener safetyHazardCheckSceneComponent = new SafetyHazardCheckSceneComponentListener();
        public ScanQRCodeSceneComponentListener scanQRCodeSceneComponent = new ScanQRCodeSceneComponentListener();
        public SelectListener<SelectIncident> selectIncident = new SelectListener<SelectIncident>();
        public SelectListener<SelectModule> selectModule = new SelectListener<SelectModule>();
    }

    public class AccountSelectListener
    {
        /// <summary>
        /// The arguments go positionally, so their order here must match the parameter order of the
        /// target method.
        /// </summary>
        public void AddAccountSelectItem(int itemIndex, string account, string password, string name) => ListenerRouter.Invoke(typeof(AccountSelect), "AddAccountSelectItem", itemIndex, account, password, name);
        public void OnSelect(int index, string account, string password) => ListenerRouter.Invoke(typeof(AccountSelect), "OnSelect", index, account, password);
    }

    public class ButtonAudioSceneComponentListener
    {
        public void PlayButtonPressAudio() => ListenerRouter.Invoke(typeof(ButtonAudioSceneComponent), "PlayButtonPressAudio");
        public void PlayButtonUnpressAudio() => ListenerRouter.Invoke(typeof(ButtonAudioSceneComponent), "PlayButtonUnpressAudio");
    }

    public class ElectricalMachineryStateListener<T>
    {
        /// <summary>
        /// Needs no arguments and returns nothing; only typeof(T) and the name "Close" are passed
        /// on.
        /// </summary>
        public void Close() => ListenerRouter.Invoke(typeof(T), "Close");
    }

    public class HandMenuListener<T>
    {
        public void MoveToHandMenuCanvas() => ListenerRouter.Invoke(typeof(T), "MoveToHandMenuCanvas");
        public void ShowInspectionTab() => ListenerRouter.Invoke(typeof(T), "ShowInspectionTab");
    }

    public class SubmitSceneComponentListener<T>
    {
        public void SetScore(float score) => ListenerRouter.Invoke(typeof(T), "SetScore", score);
        /// <summary>
        /// The generic Invoke states the result type the caller expects: float here, int for
        /// GetMaxScore.
        /// </summary>
        public float GetScore() => ListenerRouter.Invoke<float>(typeof(T), "GetScore");
        public int GetMaxScore() => ListenerRouter.Invoke<int>(typeof(T), "GetMaxScore");
        /// <summary>
        /// The string keeps the target's own spelling "GetIsSubmiting". Correcting it here alone
        /// would name a method the target does not have.
        /// </summary>
        public bool GetIsSubmiting() => ListenerRouter.Invoke<bool>(typeof(T), "GetIsSubmiting");
        public bool GetIsSubmitOver() => ListenerRouter.Invoke<bool>(typeof(T), "GetIsSubmitOver");
        /// <summary>
        /// Returns the target's UniTask as it comes back, so the caller can await the submission.
        /// </summary>
        public UniTask OnSubmit() => ListenerRouter.Invoke<UniTask>(typeof(T), "OnSubmit");
    }

    public class EnvMoveListener
    {
        public void SetMoveData(EnvMoveData data) => ListenerRouter.Invoke(typeof(EnvMove), "SetMoveData", data);
        public EnvMoveData GetMoveData() => ListenerRouter.Invoke<EnvMoveData>(typeof(EnvMove), "GetMoveData");
        public void UpdateUI() => ListenerRouter.Invoke(typeof(EnvMove), "UpdateUI");
        public void ChangeEnvPos() => ListenerRouter.Invoke(typeof(EnvMove), "ChangeEnvPos");
        /// <summary>
        /// The Vector3 is handed on like any other argument.
        /// </summary>
        public void SetScanQrCodePos(Vector3 pos) => ListenerRouter.Invoke(typeof(EnvMove), "SetScanQrCodePos", pos);
    }

    public class InspectionTableListener<T, TItemType>
    {
        /// <summary>
        /// The enum value comes before the index, so a table item sends both its group and its
        /// position in that group.
        /// </summary>
        public void OnSelect(TItemType itemType, int index) => ListenerRouter.Invoke(typeof(T), "OnSelect", itemType, index);
        public void OnOpenFollow() => ListenerRouter.Invoke(typeof(T), "OnOpenFollow");
        public void OnCloseFollow() => ListenerRouter.Invoke(typeof(T), "OnCloseFollow");
        /// <summary>
        /// Returns an int. SubmitSceneComponentListener.GetScore returns a float.
        /// </summary>
        public int Score() => ListenerRouter.Invoke<int>(typeof(T), "Score");
    }

    public class LoginListener
    {
        public void SetAccountData(string account, string password) => ListenerRouter.Invoke(typeof(Login), "SetAccountData", account, password);
    }

    public class PlayerPosSceneComponentListener
    {
        /// <summary>
        /// SetIsEnter and SetOpen each pass a single bool to PlayerPosSceneComponent.
        /// </summary>
        public void SetIsEnter(bool value) => ListenerRouter.Invoke(typeof(PlayerPosSceneComponent), "SetIsEnter", value);
        public void SetOpen(bool value) => ListenerRouter.Invoke(typeof(PlayerPosSceneComponent), "SetOpen", value);
    }

    public class SafetyHazardCheckCountListener
    {
        public void UpdateCount() => ListenerRouter.Invoke(typeof(SafetyHazardCheckCount), "UpdateCount");
    }

    public class SafetyHazardCheckSceneComponentListener
    {
        /// <summary>
        /// Both getters read their int result from SafetyHazardCheckSceneComponent.
        /// </summary>
        public int GetCurrentOperationIndex() => ListenerRouter.Invoke<int>(typeof(SafetyHazardCheckSceneComponent), "GetCurrentOperationIndex");
        public int GetRandomCount() => ListenerRouter.Invoke<int>(typeof(SafetyHazardCheckSceneComponent), "GetRandomCount");
    }

    public class ScanQRCodeSceneComponentListener
    {
        /// <summary>
        /// Returns the bool from ScanQRCodeSceneComponent's GetIsFirstScan.
        /// </summary>
        public bool GetIsFirstScan() => ListenerRouter.Invoke<bool>(typeof(ScanQRCodeSceneComponent), "GetIsFirstScan");
    }

    /// <summary>
    /// Shared by SelectIncident and SelectModule. Both methods pass one index.
    /// </summary>
    public class SelectListener<T>
    {
        public void OnEnter(int index) => ListenerRouter.Invoke(typeof(T), "OnEnter", index);
        public void OnSelect(int index) => ListenerRouter.Invoke(typeof(T), "OnSelect", index);
    }
}
