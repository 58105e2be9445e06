/*
 * Extends IModuleBuilder with a title and a business context built from string arguments.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using System;

namespace MELDADEX.APP.Forms
{
    public interface IModuleBuilderCore : IModuleBuilder
    {
        String Title { get; }
        IBusinessContext GetContext(String[] args);
    }
}
