/*
 * Bit flags that tell code analysis how an annotated entity is used implicitly; each value is a
 * distinct power of two so that several can be combined.
 */
using System;

////
//  Resharper - for implicit use annotation.
////
namespace SelneRia.POS.Models.Transaction.Annotations
{
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default is 1 | 2 | 4 = 7, so it covers every kind except
    /// InstantiatedNoFixedConstructorSignature (8).
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// Only entity marked with attribute considered used.
    Access = 1,

    /// Indicates implicit assignment to a member.
    Assign = 2,

    /// Indicates implicit instantiation of a type with fixed constructor signature.
    /// That means any unused constructor parameters won't be reported as such.
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary>Indicates implicit instantiation of a type.</summary>
    InstantiatedNoFixedConstructorSignature = 8
  }
}
