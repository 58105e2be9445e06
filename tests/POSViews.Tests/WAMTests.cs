using System;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.WAM.US;
using Xunit;

namespace POSViews.Tests
{
    public class WAMTests
    {
        /// <summary>
        /// The till hands the module its configuration through the service provider. The
        /// transaction whose weight the poll zeroes during a return cannot be had under Mono: every
        /// ITransaction implements a member of the WPF type Visibility.
        /// </summary>
        [Fact]
        public void InitWAMOpensClaimsAndEnablesTheRegistersScale()
        {
            var configuration = new Mock<IConfiguration>();
            configuration.SetupGet(c => c.Register).Returns(Mock.Of<IRegister>());
            ServiceProvider.Instance.RegisterService(typeof(IConfiguration), configuration.Object);
            Environment.SetEnvironmentVariable("POINTOFSERVICE_SCALE_WEIGHT", "1.25");
            try
            {
                var wam = new WAMModel();
                wam.InitWAM();

                Assert.True(wam.IsEnable);
            }
            finally
            {
                Environment.SetEnvironmentVariable("POINTOFSERVICE_SCALE_WEIGHT", null);
                ServiceProvider.Instance.UnRegisterService(typeof(IConfiguration));
            }
        }
    }
}
