/*
 * Combines serialization, reset-to-default, change detection and property-change notification for
 * a control, adding an automation id, a change callback and Save.
 */
using System;
using System.ComponentModel;

namespace UiPath.Studio.Contracts.Serialization
{
    public interface IApiControlViewModel : ISerializeInternalValue, IResetToDefaultValue, IApiControlChangeDetection, INotifyPropertyChanged
    {
        string AutomationId { get; set; }
        Action OnValueChangedDelegate { get; set; }

        void Save();
    }
}
