/*
 * Event payloads for the Pipboy menus. FosaItemLootArgs carries a single item hash. FosaClickArgs
 * is a mutable bag that a button hands to its click and hover handlers, and each constructor fills
 * only the fields its kind of button needs.
 */
using System;
using GTA;
using GTA.Native;

namespace Zalnovel
{


    public class FosaItemLootArgs : EventArgs {
        public readonly int Hash;
        public FosaItemLootArgs(int hash) {
            Hash = hash;
        }
    }

    public class FosaClickArgs : EventArgs
    {
        public int itemhash;
        public int itemquant;
        public bool Scrollable;
        public PipboyCategory originCategory;
        public PipboyPage originPage;
        public bool displayImage;
        public InventoryContext context;
        public int radioStation;
        public ButtonType buttonType;
        public int category;
        public bool NoImage;
        public int VerticalSpacing;
        public bool MoveTextUp;
        public float newLabelSize;
        public float newDescriptionSize;
        public int OffsetTextYBy;
        public int OffsetTextX;
        private string radioLogoPath = String.Empty;
        /// <summary>
        /// The radio-station form marks the click as a station switch, sets vertical spacing to -14
        /// and shrinks labels to 0.32.
        /// </summary>
        public FosaClickArgs(int radioStation) {
            context = InventoryContext.SwitchStation;
            this.radioStation = radioStation;
            VerticalSpacing = -14;
            this.newLabelSize = 0.32f;
        }
        /// <summary>
        /// All fields keep their defaults here: zero, false or null.
        /// </summary>
        public FosaClickArgs() {

        }
        public FosaClickArgs(int itemHash, int quantToAdd) {
            itemhash = itemHash;
            itemquant = quantToAdd;
        }

        public FosaClickArgs(PipboyPage originPage) {
            this.originPage = originPage;
        }

        public FosaClickArgs(PipboyPage originPage, PipboyCategory originCategory) {
            this.originPage = originPage;
            this.originCategory = originCategory;
        }

    }
}
