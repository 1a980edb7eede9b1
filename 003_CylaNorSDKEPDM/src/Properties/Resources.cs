namespace CylaNor.SDK.EPDM.Properties
{
    /// <summary>
    /// SQL texts against the vault database. The callers replace the [[...]] tokens.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// All cards: CardID and CardNameDisplay, the card name with its extensions and path.
        /// </summary>
        internal static string Get_all_cards_with_extensions_paths_and_display_name
        {
            get { return "SELECT CardID, CardName + ' (' + ISNULL(Extensions, '') + ') ' + ISNULL(Path, '') AS CardNameDisplay FROM Cards ORDER BY CardNameDisplay;"; }
        }

        /// <summary>
        /// As above, for the cards of one card type ([[CardType]], a number).
        /// </summary>
        internal static string Get_cards_by_card_type_with_extensions_paths_and_display_name
        {
            get { return "SELECT CardID, CardName + ' (' + ISNULL(Extensions, '') + ') ' + ISNULL(Path, '') AS CardNameDisplay FROM Cards WHERE CardType = [[CardType]] ORDER BY CardNameDisplay;"; }
        }

        /// <summary>
        /// The extensions, without dot, of the file types that can be parents of a file with the
        /// extension [[Extension]] (without dot).
        /// </summary>
        internal static string Get_subparent_extensions_by_extension
        {
            get
            {
                return "SELECT Parent FROM (VALUES ('SLDPRT', 'SLDASM'), ('SLDPRT', 'SLDDRW'), ('SLDASM', 'SLDASM'), ('SLDASM', 'SLDDRW'), " +
                       "('IPT', 'IAM'), ('IPT', 'IDW'), ('IPT', 'IPN'), ('IAM', 'IAM'), ('IAM', 'IDW'), ('IAM', 'IPN')) AS Subparents (Child, Parent) " +
                       "WHERE Child = UPPER('[[Extension]]');";
            }
        }
    }
}
