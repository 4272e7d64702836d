// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Where an HTML export puts the pictures and style sheets it refers to.
using System.Drawing;

namespace DevExpress.XtraRichEdit.Services
{
    public interface IUriProvider
    {
        string CreateImageUri(string rootUri, Image image, string relativeUri);
        string CreateCssUri(string rootUri, string styleText, string relativeUri);
    }
}
