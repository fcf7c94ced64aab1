// Stand-in for the STF frame parser. The real class is the output of the parser generator (the
// reduce handlers and grammar tables of the STF frame grammar, which splits a POU's source file
// into its language containers); neither it nor its grammar is in the tree. It keeps the text it
// is given and refuses to parse, instead of building a body with a wrong grammar.
using System;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Grammars.StfFrameParser
{
    public class StfFrameParser
    {
        private const string Missing = "The generated STF frame grammar is not part of this build.";

        public StfFrameParser()
        {
        }

        public StfFrameParser(IAcfSymbolicElementTable symbols, Isa5Language language)
        {
        }

        public string Text { get; set; }

        /// <summary>The body text found by the last parse; none, as nothing is parsed.</summary>
        public string BodyContent { get { return null; } }

        /// <summary>The body built by the last parse; none, as nothing is parsed.</summary>
        public Isa5PouBody StfContent { get { return null; } }

        public bool Parse()
        {
            throw new NotSupportedException(Missing);
        }
    }
}
