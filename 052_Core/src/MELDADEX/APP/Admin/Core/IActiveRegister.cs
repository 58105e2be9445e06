/*
 * Read-only details of the current register: its number, language, store logo and store picture.
 */
namespace MELDADEX.APP.Admin.Core
{
	public interface IActiveRegister
    {
	    int Number { get; }
	    string Language { get; }
	    string StoreLogo { get; }
	    string StorePicture { get; }

    }
}
