/*
 * Describes a cylinder by two flags, an Id and a Name, all set only at construction or in an
 * object initializer through init accessors backed by the field keyword.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common;
using System.Runtime.InteropServices;

namespace dalbeNia.wpf.IxneZo.Devices.Program
{
    public class CylinderViewModel : IDataEntity
    {
        public bool IsMaximus
        {
            get => field;
            init;
        }
        public bool IsHybrid
        {
            get => field;
            init;
        }

        public Guid Id
        {
            get => field;
            init;
        } = Guid.NewGuid();

        public string Name
        {
            get => field;
            init;
        } = string.Empty;
    }
}
