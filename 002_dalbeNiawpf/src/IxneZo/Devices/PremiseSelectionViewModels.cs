/*
 * Holds the selectable items for device screens: a premise entry whose icon, time zone and device
 * count can change, and a time zone combo box entry. Each compares by one key, Id for premises and
 * TimeZoneId for time zones, so lookups treat items with the same key as one item even when their
 * other values differ. Both clone as shallow copies.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;
using JaldaTra.Shared.Premises;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class PremiseSelectionViewModel:ObservableValidatorBase,IEquatable<PremiseSelectionViewModel>,ICloneable, IDataEntity
    {
        /// <summary>
        /// Id and Name are fixed after construction, so the key used by Equals and GetHashCode
        /// never changes while an item sits in a hash set or dictionary.
        /// </summary>
        public PremiseSelectionViewModel(Guid id,string name, PremiseIcon? icon,string timeZoneId, int? deviceCount = null)
        {
            this.Id = id;
            this.Name = name;
            Icon = icon;            
            TimeZoneId= timeZoneId;
            DeviceCount = deviceCount;

        }

        /// <summary>
        /// A null DeviceCount interpolates as nothing: "Office ()" with no count and "Office (5)"
        /// with 5. Bindings refresh it because DeviceCount notifies for it.
        /// </summary>
        public string PremisesFilterName => $"{Name} ({DeviceCount})";        

        public Guid Id { get; }

        public string Name { get; }     
        

        public override bool Equals(object? obj)
        {
            return obj switch
            {
                null => false,
                _ when ReferenceEquals(this, obj) => true,
                _ when obj.GetType() != GetType() => false,
                _ => Equals((PremiseSelectionViewModel)obj)
            };
        }

        public override int GetHashCode() => Id.GetHashCode();      

        public object Clone()
        {
            // The copy keeps the Id and shares the Icon reference, so it compares equal to its
            // source.
            return base.MemberwiseClone();
        }

        public bool Equals(PremiseSelectionViewModel? other) => other switch
        {
            null => false,
            _ when ReferenceEquals(this, other) => true,
            _ => Id.Equals(other.Id),
        };

        [ObservableProperty]
        public partial PremiseIcon? Icon { get; set; }

        [ObservableProperty]
        public partial string TimeZoneId { get; set;}

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(PremisesFilterName))]
        public partial int? DeviceCount { get; set; }
    }

    public class TimeZoneComboBoxItemViewModel : ICloneable, IEquatable<TimeZoneComboBoxItemViewModel>
    {
        public TimeZoneComboBoxItemViewModel(string timeZoneId, bool isAddNew)
        {
            this.TimeZoneId = timeZoneId;
            this.IsAddNew = isAddNew;
        }



        public string TimeZoneId { get; }

        public bool IsAddNew { get; }

        public override bool Equals(object? obj)
        {
            return obj switch
            {
                null => false,
                _ when ReferenceEquals(this, obj) => true,
                _ when obj.GetType() != GetType() => false,
                _ => Equals((TimeZoneComboBoxItemViewModel)obj)
            };
        }

        /// <summary>
        /// IsAddNew is ignored here and in Equals, so an add-new entry and a plain entry with the
        /// same id count as equal.
        /// </summary>
        public override int GetHashCode() => TimeZoneId.GetHashCode();      

        public object Clone() => MemberwiseClone();

        public bool Equals(TimeZoneComboBoxItemViewModel? other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // String == is ordinal and case-sensitive, so ids that differ only in letter case are
            // unequal.
            return TimeZoneId == other.TimeZoneId;            
        }
    }
}
