/*
 * Bit flags that choose whether implicit use covers the marked entity, its members, or both.
 */
using System;

namespace SelneRia.POS.Models.Transaction.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly when marked
  /// with @MeansImplicitUseAttribute or @UsedImplicitlyAttribute.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default refers to Itself (1) before Itself is declared, which C# enums allow; WithMembers is
    /// 1 | 2 = 3.
    /// </summary>
    Default = Itself,
    Itself = 1,

    /// <summary>Members of entity marked with attribute are considered used.</summary>
    Members = 2,

    /// <summary>Entity marked with attribute and all its members considered used.</summary>
    WithMembers = Itself | Members
  }
}
