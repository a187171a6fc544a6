/*
 * Reports whether adding a reference is supported and raises AddReference.
 */
namespace TorriMex.Studio.Forms
{
	public  interface IAddReferenceProvider
	{
        bool IsAddRefernceSupported { get; }

        event AddReferenceDelegate AddReference;
	}
}
