/*
 * Names four match outcomes: Match, Change, Move and NoMatch.
 */
namespace SELDALOR.AstCompare
{
    public enum MatchType
    {
        Match,
        Change,
        Move,
        NoMatch
    }
}
