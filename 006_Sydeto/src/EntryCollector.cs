using System;
using System.Collections.Generic;

/// <summary>
/// The ports FobController.Create probes, one unopened controller each. The first controller whose
/// device answers becomes Owner; the others are disposed.
/// </summary>
public class EntryCollector
{
    public FobController Owner;

    public List<Tuple<string, FobController>> Entries;

    public void AddEntry(string portName)
    {
        Entries.Add(new Tuple<string, FobController>(portName, new FobController(false, null, null)));
    }

    public void ProcessEntry(Tuple<string, FobController> entry)
    {
        FobController controller = entry.Item2;
        controller.Open(entry.Item1, "");
        lock (Entries)
        {
            if (Owner == null && controller.GetIsRunning())
            {
                Owner = controller;
                return;
            }
        }
        controller.Dispose();
    }
}
