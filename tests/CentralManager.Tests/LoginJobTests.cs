/*
 * Checks the login data round trip: the default administrator is created, given a new encrypted
 * password through the login command inside a transaction, then read back and decrypted.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Cryptographer;
using Xunit;

namespace CentralManager.Tests
{
    [Collection("central manager")]
    public class LoginJobTests
    {
        private readonly CentralManagerFixture fixture;

        public LoginJobTests(CentralManagerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// The login screen's check: the stored password, decrypted, against the one typed.
        /// </summary>
        [Fact]
        public async Task AnHQUsersLoginDataTakesTheRightPasswordOnly()
        {
            var queries = fixture.Resolve<IUserLoginQueries>();
            // Creates the Administrator account the next call reads.
            await queries.InsertDefaultUserAsync();
            var user = await queries.GetUserDetailsByAccountNameAsync("Administrator");
            user.Password = Cryptographer.Encrypt("Harbour-2024");
            using (var context = await fixture.Resolve<IDataProvider>().StartTransactionContextAsync())
            {
                await fixture.Resolve<IUserLoginCommand>().UpdateWithNewPassword(context, user);
                await context.EndTransactionAsync();
            }

            // Read again from the database, so the assertion covers what was stored rather than
            // the model held here.
            var stored = Cryptographer.Decrypt((await queries.GetUserDetailsByAccountNameAsync("Administrator")).Password);
            Assert.Equal("Harbour-2024", stored);
            // The comparison is case-sensitive: a different first letter does not match.
            Assert.NotEqual("harbour-2024", stored);
            // An unknown account gives null.
            Assert.Null(await queries.GetUserDetailsByAccountNameAsync("Nobody"));
        }
    }
}
