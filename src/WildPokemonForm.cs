/*
 * Copies Data into three rate up-downs and three list boxes when the form loads, so Data and Names
 * must be set before it is shown. Picking an entry in any list loads its level and species into
 * two up-downs that all three lists share. Changing either up-down writes both values back into
 * the entry selected in the list picked last. The rates reach Data only in the OK handler.
 */
using System;
using System.Windows.Forms;
using G2Map.GameHandler;

namespace G2Map
{
    /// <summary>
    /// Edits one map's wild encounters: the three rates and the morning, day and night entries.
    /// The entries change as they are edited; the caller stores them only after OK.
    /// </summary>
    public partial class WildPokemonForm : Form
    {
        public WildPokemon.WildPokemonData Data { get; set; }

        public string[] Names { get; set; }

        ListBox currentList;
        /// <summary>
        /// Set while the handlers fill the up-downs or replace a list item, so the events this
        /// raises don't write back or reselect.
        /// </summary>
        bool showingEntry;

        public WildPokemonForm()
        {
            InitializeComponent();
        }

        private void WildPokemonForm_Load(object sender, EventArgs e)
        {
            morningRateUpDown.Value = Data.RateMorning;
            dayRateUpDown.Value = Data.RateDay;
            nightRateUpDown.Value = Data.RateNight;
            morningListBox.Items.AddRange(Data.PokemonMorning);
            dayListBox.Items.AddRange(Data.PokemonDay);
            nightListBox.Items.AddRange(Data.PokemonNight);
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var list = (ListBox)sender;
            var entry = list.SelectedItem as WildPokemon.PokemonEntry;
            if (showingEntry || entry == null)
                return;
            currentList = list;
            showingEntry = true;
            // With showingEntry set, these assignments don't feed the shown values back into the
            // entry.
            levelUpDown.Value = entry.Level;
            speciesUpDown.Value = entry.ID;
            showingEntry = false;
        }

        private void entryUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (showingEntry || currentList == null || currentList.SelectedIndex < 0)
                return;
            var entry = (WildPokemon.PokemonEntry)currentList.SelectedItem;
            // Level and species are both rewritten, whichever up-down changed.
            entry.Update((byte)levelUpDown.Value, (byte)speciesUpDown.Value, Names);
            showingEntry = true;
            // Setting the item again makes the list show the new description.
            currentList.Items[currentList.SelectedIndex] = entry;
            showingEntry = false;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Data.RateMorning = (byte)morningRateUpDown.Value;
            Data.RateDay = (byte)dayRateUpDown.Value;
            Data.RateNight = (byte)nightRateUpDown.Value;
        }
    }
}
