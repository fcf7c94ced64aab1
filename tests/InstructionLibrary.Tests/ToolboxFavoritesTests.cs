using System;
using System.Collections.Generic;
using SELDALOR.InstructionLibrary.Context;
using SELDALOR.Micro800.InstructionLibrary;
using Xunit;

namespace InstructionLibrary.Tests
{
    /// <summary>
    /// The favourites of the instruction toolbox: the defaults that 284 marks per editor language,
    /// and the user's own list that 348 keeps per editor in the application settings. (The
    /// instructions themselves carry a WPF image, which Mono cannot load.)
    /// </summary>
    public class ToolboxFavoritesTests
    {
        [Fact]
        public void LadderContactsAndCoilsAreDefaultFavoritesOfTheLadderEditorOnly()
        {
            Assert.True(FavoriteInstructionRepository.IsFavoriteInstruction("LD", BasicInstructionLibrary.DirectContactName));
            Assert.True(FavoriteInstructionRepository.IsFavoriteInstruction("LD", BasicInstructionLibrary.ResetCoilName));
            Assert.False(FavoriteInstructionRepository.IsFavoriteInstruction("LD", BasicInstructionLibrary.BranchName));
            Assert.False(FavoriteInstructionRepository.IsFavoriteInstruction("ST", BasicInstructionLibrary.DirectContactName));
        }

        [Fact]
        public void SavedFavoritesComeBackPerEditor()
        {
            string ladder = "Tests.LD." + Guid.NewGuid().ToString("N");
            string text = "Tests.ST." + Guid.NewGuid().ToString("N");
            var store = new ApplicationUserSettingsStore();
            store.LoadSettings();
            Assert.Null(store.GetFavoriteInstructions(ladder));

            store.SetFavoriteInstructions(ladder, new List<string> { "direct_contact", "TON" });
            store.SetFavoriteInstructions(text, new List<string> { "MOV" });
            store.SaveSettings();

            var reloaded = new ApplicationUserSettingsStore();
            reloaded.LoadSettings();
            Assert.Equal(new[] { "direct_contact", "TON" }, reloaded.GetFavoriteInstructions(ladder));
            Assert.Equal(new[] { "MOV" }, reloaded.GetFavoriteInstructions(text));
        }
    }
}
