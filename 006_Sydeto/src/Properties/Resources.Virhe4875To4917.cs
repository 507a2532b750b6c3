using System.Resources;
using System.CodeDom.Compiler;

namespace Sydeto.P10if.Properties
{
internal partial class Resources
{
  internal static string virhe4875
  {
    get
    {
      return ResourceManager.GetString("virhe4875", Resources.resourceCulture);
    }
  }

  internal static string virhe4876
  {
    get
    {
      return ResourceManager.GetString("virhe4876", Resources.resourceCulture);
    }
  }

  internal static string virhe4877
  {
    get
    {
      return ResourceManager.GetString("virhe4877", Resources.resourceCulture);
    }
  }

  internal static string virhe4878
  {
    get
    {
      return ResourceManager.GetString("virhe4878", Resources.resourceCulture);
    }
  }

  internal static string virhe4879
  {
    get
    {
      return ResourceManager.GetString("virhe4879", Resources.resourceCulture);
    }
  }

  internal static string virhe4880
  {
    get
    {
      return ResourceManager.GetString("virhe4880", Resources.resourceCulture);
    }
  }

  internal static string virhe4881
  {
    get
    {
      return ResourceManager.GetString("virhe4881", Resources.resourceCulture);
    }
  }

  internal static string virhe4882
  {
    get
    {
      return ResourceManager.GetString("virhe4882", Resources.resourceCulture);
    }
  }

  internal static string virhe4883
  {
    get
    {
      return ResourceManager.GetString("virhe4883", Resources.resourceCulture);
    }
  }

  internal static string virhe4884
  {
    get
    {
      return ResourceManager.GetString("virhe4884", Resources.resourceCulture);
    }
  }

  internal static string virhe4885
  {
    get
    {
      return ResourceManager.GetString("virhe4885", Resources.resourceCulture);
    }
  }

  internal static string virhe4886
  {
    get
    {
      return ResourceManager.GetString("virhe4886", Resources.resourceCulture);
    }
  }

  internal static string virhe4887
  {
    get
    {
      return ResourceManager.GetString("virhe4887", Resources.resourceCulture);
    }
  }

  internal static string virhe4888
  {
    get
    {
      return ResourceManager.GetString("virhe4888", Resources.resourceCulture);
    }
  }

  internal static string virhe4889
  {
    get
    {
      return ResourceManager.GetString("virhe4889", Resources.resourceCulture);
    }
  }

  internal static string virhe4890
  {
    get
    {
      return ResourceManager.GetString("virhe4890", Resources.resourceCulture);
    }
  }

  internal static string virhe4891
  {
    get
    {
      return ResourceManager.GetString("virhe4891", Resources.resourceCulture);
    }
  }

  internal static string virhe4892
  {
    get
    {
      return ResourceManager.GetString("virhe4892", Resources.resourceCulture);
    }
  }

  internal static string virhe4893
  {
    get
    {
      return ResourceManager.GetString("virhe4893", Resources.resourceCulture);
    }
  }

  internal static string virhe4895
  {
    get
    {
      return ResourceManager.GetString("virhe4895", Resources.resourceCulture);
    }
  }

  internal static string virhe4896
  {
    get
    {
      return ResourceManager.GetString("virhe4896", Resources.resourceCulture);
    }
  }

  internal static string virhe4897
  {
    get
    {
      return ResourceManager.GetString("virhe4897", Resources.resourceCulture);
    }
  }

  internal static string virhe4898
  {
    get
    {
      return ResourceManager.GetString("virhe4898", Resources.resourceCulture);
    }
  }

  internal static string virhe4899
  {
    get
    {
      return ResourceManager.GetString("virhe4899", Resources.resourceCulture);
    }
  }

  internal static string virhe49
  {
    get
    {
      return ResourceManager.GetString("virhe49", Resources.resourceCulture);
    }
  }

  internal static string virhe4900
  {
    get
    {
      return ResourceManager.GetString("virhe4900", Resources.resourceCulture);
    }
  }

  internal static string virhe4901
  {
    get
    {
      return ResourceManager.GetString("virhe4901", Resources.resourceCulture);
    }
  }

  internal static string virhe4902
  {
    get
    {
      return ResourceManager.GetString("virhe4902", Resources.resourceCulture);
    }
  }

  internal static string virhe4903
  {
    get
    {
      return ResourceManager.GetString("virhe4903", Resources.resourceCulture);
    }
  }

  internal static string virhe4904
  {
    get
    {
      return ResourceManager.GetString("virhe4904", Resources.resourceCulture);
    }
  }

  internal static string virhe4905
  {
    get
    {
      return ResourceManager.GetString("virhe4905", Resources.resourceCulture);
    }
  }

  internal static string virhe4906
  {
    get
    {
      return ResourceManager.GetString("virhe4906", Resources.resourceCulture);
    }
  }

  internal static string virhe4907
  {
    get
    {
      return ResourceManager.GetString("virhe4907", Resources.resourceCulture);
    }
  }

  internal static string virhe4908
  {
    get
    {
      return ResourceManager.GetString("virhe4908", Resources.resourceCulture);
    }
  }

  internal static string virhe4909
  {
    get
    {
      return ResourceManager.GetString("virhe4909", Resources.resourceCulture);
    }
  }

  internal static string virhe4910
  {
    get
    {
      return ResourceManager.GetString("virhe4910", Resources.resourceCulture);
    }
  }

  internal static string virhe4911
  {
    get
    {
      return ResourceManager.GetString("virhe4911", Resources.resourceCulture);
    }
  }

  internal static string virhe4912
  {
    get
    {
      return ResourceManager.GetString("virhe4912", Resources.resourceCulture);
    }
  }

  internal static string virhe4913
  {
    get
    {
      return ResourceManager.GetString("virhe4913", Resources.resourceCulture);
    }
  }

  internal static string virhe4914
  {
    get
    {
      return ResourceManager.GetString("virhe4914", Resources.resourceCulture);
    }
  }

  internal static string virhe4915
  {
    get
    {
      return ResourceManager.GetString("virhe4915", Resources.resourceCulture);
    }
  }

  internal static string virhe4916
  {
    get
    {
      return ResourceManager.GetString("virhe4916", Resources.resourceCulture);
    }
  }

  internal static string virhe4917
  {
    get
    {
      return ResourceManager.GetString("virhe4917", Resources.resourceCulture);
    }
  }
}
}
