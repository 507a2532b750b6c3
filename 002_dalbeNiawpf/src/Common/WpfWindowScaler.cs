/*
 * Sizes a WPF window, either to an explicit size or to a value chosen from per-screen-resolution
 * settings, then clamps it to the system work area. When no override is given, ScaleForm asks
 * GetClosestHeight and GetClosestWidth, which each measure a screen and pick the first configured
 * setting whose threshold that screen meets, checking from the largest threshold down. The screen
 * measured is MainForm's while that static form is visible, otherwise the window's own screen.
 * MainForm is static, so setting it affects every later call.
 */
#pragma warning disable
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using FormsScreen = System.Windows.Forms.Screen;
using SysSize = System.Windows.Size;
using SystemParameters = System.Windows.SystemParameters;
using WinForms = System.Windows.Forms;

namespace dalbeNia.wpf.Common;

public class WpfWindowScaler
{
    private static WinForms.Form? _form;
    private static Window? _wpfWindow;

    public static WinForms.Form? MainForm
    {
        get => _form;
        set
        {
            _form = value;
        }
    }

    public static Window? MainWpfWindow
    {
        get => _wpfWindow;
        set
        {
            _wpfWindow = value;
        }
    }

    public static void ScaleForm(Window window, WpfWindowScalerSettings settings)
    {
        ScaleForm(window, settings, null, null, null);
    }

    public static void ScaleForm(Window window, WpfWindowScalerSettings settings, SysSize? overrideSize, int? maxWidth,
        int? maxHeight)
    {
        double height;
        double width;

        if (overrideSize.HasValue)
        {
            // A null maximum becomes int.MaxValue so Min leaves the override alone; an override
            // height of 900 with maxHeight 800 gives 800.
            height = Math.Min(overrideSize.Value.Height, maxHeight ?? int.MaxValue);
            width = Math.Min(overrideSize.Value.Width, maxWidth ?? int.MaxValue);
        }
        else
        {
            var closestHeight = GetClosestHeight(window, settings, maxHeight);
            // A null result means no setting applied, so the window keeps its current Height; the
            // same holds for Width below.
            height = closestHeight ?? window.Height;
            var closestWidth = GetClosestWidth(window, settings, maxWidth);
            width = closestWidth ?? window.Width;
        }

        // Both dimensions are capped to SystemParameters.WorkArea, so a width of 2000 on a
        // 1920-wide work area becomes 1920.
        window.Width = width <= SystemParameters.WorkArea.Width ? width : SystemParameters.WorkArea.Width;
        window.Height = height <= SystemParameters.WorkArea.Height ? height : SystemParameters.WorkArea.Height;
    }

    private static int? GetClosestHeight(Window window, WpfWindowScalerSettings settings, int? maxHeight)
    {
        Rect bounds;
        int? result = null;
        // A visible MainForm takes precedence, so the window is sized for the screen that form is
        // on.
        if (MainForm != null && MainForm.Visible)
        {
            var rect = FormsScreen.FromControl(MainForm).Bounds;
            bounds = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }
        else
        {
            bounds = WpfScreen.GetScreenFrom(window).DeviceBounds;
        }

        if (settings != null)
        {
            // A threshold is skipped when its setting is null, so a 1300-high screen without
            // Height1200 falls through to Height1080. HeightLessThan768 is used whenever nothing
            // earlier matched, whatever the screen height.
            if (settings.Height2304.HasValue && bounds.Height >= 2304)
                result = settings.Height2304;
            else if (settings.Height1440.HasValue && bounds.Height >= 1440)
                result = settings.Height1440;
            else if (settings.Height1200.HasValue && bounds.Height >= 1200)
                result = settings.Height1200;
            else if (settings.Height1080.HasValue && bounds.Height >= 1080)
                result = settings.Height1080;
            else if (settings.Height900.HasValue && bounds.Height >= 900)
                result = settings.Height900;
            else if (settings.Height768.HasValue && bounds.Height >= 768)
                result = settings.Height768;
            else if (settings.HeightLessThan768.HasValue)
                result = settings.HeightLessThan768;
        }

        // If result is null the lifted comparison is false, so null stays null rather than
        // becoming maxHeight.
        if (maxHeight.HasValue && result > maxHeight.Value)
            result = maxHeight;
        
        return result;
    }

    private static int? GetClosestWidth(Window window, WpfWindowScalerSettings? settings, int? maxWidth)
    {
        Rect bounds;
        int? result = null;

        if (MainForm != null && MainForm.Visible)
        {
            var rect = FormsScreen.FromControl(MainForm).Bounds;
            bounds = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }
        else
        {
            bounds = WpfScreen.GetScreenFrom(window).DeviceBounds;
        }

        if (settings != null)
        {
            // A 3000-wide screen skips Width4096 and returns Width2560 if that is set.
            if (settings.Width4096.HasValue && bounds.Width >= 4096)
                result = settings.Width4096;
            else if (settings.Width2560.HasValue && bounds.Width >= 2560)
                result = settings.Width2560;
            else if (settings.Width1920.HasValue && bounds.Width >= 1920)
                result = settings.Width1920;
            else if (settings.Width1600.HasValue && bounds.Width >= 1600)
                result = settings.Width1600;
            else if (settings.Width1366.HasValue && bounds.Width >= 1366)
                result = settings.Width1366;
            else if (settings.WidthLessThan1366.HasValue)
                result = settings.WidthLessThan1366;
        }

        // The cap applies only to a chosen setting; a null result is returned unchanged.
        if (maxWidth.HasValue && result > maxWidth.Value)
            result = maxWidth;

        return result;
    }
}
