/*
 * Exposes UI Automation children of an element by adding peers found in its visual tree to those
 * the base class reports. GetChildPeers walks the children depth-first. It keeps the first peer on
 * each branch and descends only through elements that get no peer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowTabControl;

namespace dalbeNia.wpf.Controls.Wizard;

public class GenericAutomationPeer : UIElementAutomationPeer
{
  public GenericAutomationPeer(UIElement owner)
    : base(owner)
  {
  }

  protected override List<AutomationPeer> GetChildrenCore()
  {
    // A null base result becomes an empty list so the visual-tree peers can still be appended.
    var list = base.GetChildrenCore() ?? new List<AutomationPeer>();
    list.AddRange(this.GetChildPeers(this.Owner));
    return list;
  }

  private List<AutomationPeer> GetChildPeers(UIElement element)
  {
    var automationElements = new List<AutomationPeer>();

    for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
    {
      var child = VisualTreeHelper.GetChild(element, i) as UIElement;

      // Children that are not UIElements are skipped along with their whole subtree.
      if (child == null)
      {
        continue;
      }

      // An OverflowTabControl gets this peer type, so its own content is walked the same way.
      if (child is OverflowTabControl)
      {
        var uiAutomationPeer = new GenericAutomationPeer(child);
        automationElements.Add(uiAutomationPeer);

        continue;
      }

      var peer = CreatePeerForElement(child);

      if (peer != null)
      {
        automationElements.Add(peer);
      }
      else
      {
        automationElements.AddRange(this.GetChildPeers(child));
      }
    }

    return automationElements;
  }
}
