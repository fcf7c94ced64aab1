/*
 * Plain option flags for source code generation; a new instance has every flag false and the LD
 * rung comment limit taken from Isa5Limits, which is 255.
 */
namespace ZalveLia.ObviFen.Core.Authoring
{
   public class Isa5SourceCodeGeneratorOptions
   {
      public bool GenerateVariablesAliases { get; set; }

      public bool GenerateFunctionBlocksInstances { get; set; }
      public bool OrderLinks { get; set; }
      public bool IncludeVariablesComments { get; set; }
      public bool GenerateOtherInfoRegion { get; set; }
      public int LdRungMaximumCommentLength { get; set; }

      public Isa5SourceCodeGeneratorOptions()
      {
        this.LdRungMaximumCommentLength = Isa5Limits.LdRungMaximumCommentLength;
      }
   }
}
