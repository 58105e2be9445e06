/*
 * Groups three settable models under one contract: a CentralConfigurationModel, an HQUserModel
 * named CentralUser and a ConfigurationModel named configDetails. Implementers expose all three
 * together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// TODO
    /// </summary>
    public interface ICentralUserModel
    {
        CentralConfigurationModel CentralConfiguration { get; set; }
        HQUserModel CentralUser { get; set; }
        ConfigurationModel configDetails { get; set; }
    }
}
