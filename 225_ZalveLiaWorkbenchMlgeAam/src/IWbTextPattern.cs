/*
 * A set of named tokens that share one color and one font: tokens are added and removed by name,
 * while the single TokenColor and TokenFont apply to all of them, using System.Drawing types.
 */
using System.Drawing;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbTextPattern
  {
    /// <summary>
    /// Adds a token.
    /// </summary>
    /// <param name="tokenName">The name of the token.</param>
    void AddToken(string tokenName);

    /// <summary>
    /// Removes the token.
    /// </summary>
    /// <param name="tokenName">The name of the token.</param>
    void RemoveToken(string tokenName);

    /// <summary>
    /// Gets or sets the color of the token.
    /// </summary>
    /// <value>
    /// The color of the token.
    /// </value>
    Color TokenColor { get; set; }

    /// <summary>
    /// Gets or sets the font of the token.
    /// </summary>
    /// <value>
    /// The font of the token.
    /// </value>
    Font TokenFont { get; set; }
  }
}
