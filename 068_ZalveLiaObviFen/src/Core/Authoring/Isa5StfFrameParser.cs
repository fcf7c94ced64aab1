/*
 * Exposes the STF frame parser through IIsa5SourceCodeParser. Every member forwards to the wrapped
 * StfFrameParser, which holds all parsing state.
 */
using Oblelin.Parser;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Grammars.StfFrameParser;

namespace ZalveLia.ObviFen.Core.Authoring
{
	/// <summary>
	/// [Isa 專屬特徵。]<br/>
	/// 提供 []Isa5 STF[] 的原始碼解析器實作。<br/>
	/// 具備 []STF 解析[] 的功能。<br/>
	/// </summary>
    public class Isa5StfFrameParser: AcfPart, IIsa5SourceCodeParser
    {
        private readonly StfFrameParser _parser;
        
        #region Constructor

        public Isa5StfFrameParser()
        {
            _parser = new StfFrameParser();
        }

        /// <summary>
        /// Passes the symbol table and language through to the inner parser; the parameterless
        /// constructor supplies neither.
        /// </summary>
        public Isa5StfFrameParser(IAcfSymbolicElementTable symbols, Isa5Language language)
        {
            _parser = new StfFrameParser(symbols, language);
        }

        #endregion

        #region IIsa5SourceCodeParser Members
        public string BodyContent { get { return _parser.BodyContent; } }
        public string Text { get { return _parser.Text; } set { _parser.Text = value; } }
        public bool Parse() { return _parser.Parse(); }
        /// <summary>
        /// Content exposes the inner parser's StfContent as the POU body.
        /// </summary>
        public IAcfPouBody Content { get { return _parser.StfContent; } }

        #endregion
    }
}
