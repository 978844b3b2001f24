/*
 * Holds data for the project's enum labels and its unit and range selectors. EnumListItemLabels is
 * bindable, and every setter raises a change notification. Unit and MinMax each carry a type, the
 * name of a selector parameter and a list of choices. Unit's choices have string values, while
 * MinMax's choices have float values and MinMax has a float Value of its own.
 */
using System;
using System.Collections.Generic;
using DeviceModel_WS_FDC;
using BRALADOR.ViewModels.BaseClasses;

namespace BRALADOR.ViewModels.Project
{
    public class EnumListItemLabels : ViewModelBase
    {
        private bool isVisible;
        private string enumListElementLabel;
        private uint enumListValueLabel;

        public string EnumListElementLabel
        {
            get { return enumListElementLabel; }
            // Notifies even when the same value is assigned again, so bindings re-read the
            // property on every set.
            set
            {
                enumListElementLabel = value;
                OnPropertyChanged(nameof(EnumListElementLabel));
            }
        }

        public uint EnumListValueLabel
        {
            get { return enumListValueLabel; }
            set
            {
                enumListValueLabel = value;
                OnPropertyChanged(nameof(EnumListValueLabel));
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }

    public class Unit : ViewModelBase
    {
        /// <summary>
        /// These auto-properties raise no change notification themselves, and SelectionItems stays
        /// null until something assigns a list.
        /// </summary>
        public string Type { get; set; }
        public string SelectorParameter { get; set; }
        public List<UnitSelectorEntry> SelectionItems { get; set; }
    }

    public class MinMax : ViewModelBase
    {
        public string Type { get; set; }
        public float Value { get; set; }
        public string SelectorParameter { get; set; }
        public List<SelectorEntry> SelectionItems { get; set; }
    }

    /// <summary>
    /// Differs from UnitSelectorEntry only in that Value is a float rather than a string.
    /// </summary>
    public class SelectorEntry
    {
        public string Name { get; set; }
        public float Value { get; set; }
        public string Type { get; set; }
    }

    public class UnitSelectorEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }

}
