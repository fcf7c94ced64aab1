namespace SELDALOR.AutomationInterface.GraphicTerminal.Types
{
    // The objects of a terminal application as a script sees them. Values are read and written
    // through IGraphicTerminalTypeBase.GetProperty/SetProperty by display name; the members here
    // add and remove child objects.

    public interface IGraphicTerminalSettingManager : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalAdvancedSettingManager : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalEmailSettingManager : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalFTPSettingManager : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalCommSettingManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalController AddController();
        bool DeleteController(IGraphicTerminalController control);
        bool SetControllerProperty(string controllerName, string propertyName, string value);
        bool GetControllerProperty(string controlName, string propertyName, out string value);
    }

    public interface IGraphicTerminalController : IGraphicTerminalTypeBase
    {
        string Name { get; set; }
    }

    public interface IGraphicTerminalLanguageSettingManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalLanguage AddLanguage(int languageId);
        bool RemoveLanguage(int languageId);
    }

    public interface IGraphicTerminalLanguage : IGraphicTerminalTypeBase
    {
        void UpdateTextString();
    }

    public interface IGraphicTerminalLanguageText : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalUserAccountManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalUser AddUser();
        bool RemoveUser(IGraphicTerminalUser iUser);
    }

    public interface IGraphicTerminalUser : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalTagManager : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalExternalTagManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalExternalTag CreateExternalTag();
        bool DeleteExternalTag(IGraphicTerminalExternalTag iTag);
    }

    public interface IGraphicTerminalExternalTag : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalMemoryTagManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalMemoryTag CreateMemoryTag();
        bool DeleteMemoryTag(IGraphicTerminalMemoryTag iTag);
    }

    public interface IGraphicTerminalMemoryTag : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalSystemTagManager : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalSystemTag : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalGlobalConnectionManager : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalGlobalConnection : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalAlarmManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalAlarm CreateAlarm();
        bool DeleteAlarm(IGraphicTerminalAlarm iAlarm);
    }

    public interface IGraphicTerminalAlarm : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalRecipeManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalRecipe CreateRecipe();
        bool DeleteRecipe(IGraphicTerminalRecipe iRecipe);
    }

    public interface IGraphicTerminalRecipe : IGraphicTerminalTypeBase
    {
        IGraphicTerminalIngredient CreateIngredient();
        bool DeleteIngredient(IGraphicTerminalIngredient iIng);
    }

    public interface IGraphicTerminalIngredient : IGraphicTerminalTypeBase { }

    public interface IGraphicTerminalScreenManager : IGraphicTerminalTypeBase
    {
        IGraphicTerminalScreen CreateScreen();
        bool DeleteScreen(IGraphicTerminalScreen iScreen);
    }

    public interface IGraphicTerminalScreen : IGraphicTerminalTypeBase
    {
        IGraphicTerminalPanelDevice CreatePanelDevice(EnumPanelDeviceType devType);
        bool DeletePanelDevice(IGraphicTerminalPanelDevice pd);
    }

    public interface IGraphicTerminalAlarmScreen : IGraphicTerminalScreen { }
    public interface IGraphicTerminalDiagnosticsScreen : IGraphicTerminalScreen { }

    public interface IGraphicTerminalPanelDevice : IGraphicTerminalTypeBase
    {
        IGraphicTerminalTypeBase CreateState();
        bool DeleteState(IGraphicTerminalTypeBase iState);
    }

    public interface IGraphicTerminalState : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalNeedle : IGraphicTerminalTypeBase { }
    public interface IGraphicTerminalTrendPen : IGraphicTerminalTypeBase { }
}
