/*
 * An immutable pair of a text fragment and the font weight to draw it with, produced by the tag
 * parser in FlowDocumentHelper.
 */
namespace dalbeNia.wpf.IxneZo.Common.Controls.FlowDocumentControl
{
    class FlowDocumentControlToken
    {
        /// <summary>
        /// Both fields are set once in the constructor and never change. Neither argument is
        /// checked, so a null token is stored as given.
        /// </summary>
        readonly string _token; readonly FlowDocumentControlTokenFontWeight _tokenFontWeight;
        internal FlowDocumentControlToken(string token, FlowDocumentControlTokenFontWeight tokenFontWeight)
        {
            _token = token;
            _tokenFontWeight = tokenFontWeight;
        }
        internal string Token
        {
            get
            {
                return _token;
            }
        }
        internal FlowDocumentControlTokenFontWeight TokenFontWeight
        {
            get
            {
                return _tokenFontWeight;
            }
        }
    }
}
