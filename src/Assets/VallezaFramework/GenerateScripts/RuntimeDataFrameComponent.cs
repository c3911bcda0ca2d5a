/*
 * Keeps data that must outlast a scene change in the static Instance: which view to show on
 * returning to the main scene, practice or assessment mode, and the cloud platform's record id.
 * Also declares the enums that name the item groups of the three inspection tables.
 */
namespace VallezaFramework
{
    /// <summary>
    /// 运行时数据,跨场景保存
    /// </summary>
    public class RuntimeDataFrameComponent
    {
        /// <summary>
        /// Player.Boot assigns a fresh object here, so each boot starts with both enums at None
        /// (value 0) and recordId null.
        /// </summary>
        public static RuntimeDataFrameComponent Instance = new RuntimeDataFrameComponent();

        public enum ShowViewType
        {
            None,
            SelectModel,
            SelectModule,
            SelectIncident
        }

        public enum OperationModel
        {
            None,
            PracticeMode,
            AssessmentMode
        }

        //返回主场景时显示的界面
        public ShowViewType showViewType;

        //练习模式/考核模式
        public OperationModel operationModel;

        //云平台实验记录
        public string recordId;
    }

    public enum InspectionTable1ItemType
    {
        /// <summary>
        /// Scenes.Prefabs uses these values to tag the inspection table items it creates, one enum
        /// member per item group.
        /// </summary>
        TankArea,
        PumpingArea,
        DCS
    }

    public enum InspectionTable2ItemType
    {
        AcidificationArea,
        CoolingSystem
    }

    public enum InspectionTable3ItemType
    {
        ExtractingVinegar,
        MedicinalWaterWash,
        SteamDrying
    }
}
