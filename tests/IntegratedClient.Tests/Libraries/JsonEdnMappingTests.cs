/*
 * Checks that the JSON and EDN parsers both map text onto a class through CommField names, in both
 * directions. Each read test parses a card, checks it with AssertCard, changes Owner, writes the
 * card out and parses the output again to show the round trip keeps every field. The last test
 * shows how each parser signals bad input. The JSON parser logs through its Logger's Error sink.
 * The EDN parser's TryParse returns false and its Parse throws FormatException.
 */
using System.Collections.Generic;
using Nornerio.Bamboo.Debug;
using Nornerio.CoreData.Pattern;
using Robertluo;
using Xunit;
using EdnParser = Nornerio.Bamboo.Parsers.EdnParser.Parser;
using JsonParser = Nornerio.Bamboo.Parsers.JsonParser.Parser;

namespace IntegratedClient.Tests.Libraries
{
    // JSON and EDN text into typed objects by bind names, and back.
    public class JsonEdnMappingTests
    {
        public enum Suit
        {
            [CommField("suit/heart")] Heart,
            [CommField("suit/spade")] Spade
        }

        public class Card
        {
            [CommField("card/rank")] public long Rank;
            [CommField("card/suit")] public Suit Suit;
            [CommField("card/tags")] public string[] Tags;
            /// <summary>
            /// Owner appears in neither input, so reading back "nobody" proves that absent keys
            /// keep their initializer values.
            /// </summary>
            [CommField("card/owner")] public string Owner = "nobody";
        }

        /// <summary>
        /// Collects messages in a list so the malformed-input test can count how many errors the
        /// JSON parser logged.
        /// </summary>
        private class Lines : ILogger
        {
            public readonly List<string> Logged = new List<string>();
            public void Log(string message) => Logged.Add(message);
        }

        private static void AssertCard(Card card, string owner)
        {
            Assert.Equal(12, card.Rank);
            Assert.Equal(Suit.Spade, card.Suit);
            // The second tag holds escaped quotes, so the round trips also prove that quoting
            // survives writing and reading.
            Assert.Equal(new[] {"a", "b \"q\""}, card.Tags);
            Assert.Equal(owner, card.Owner);
        }

        [Fact]
        public void Json_reads_by_bind_names_keeps_defaults_and_writes_back()
        {
            var parser = new JsonParser();
            var card = parser.Parse<Card>("{\"card/rank\": 12, \"card/suit\": \"suit/spade\", \"card/tags\": [\"a\", \"b \\\"q\\\"\"]}");
            AssertCard(card, "nobody");

            card.Owner = "ann";
            var json = parser.ToJson(card);
            // The enum member is written as its CommField string, not as its C# name or number.
            Assert.Contains("\"card/suit\":\"suit/spade\"", json);
            AssertCard(parser.Parse<Card>(json), "ann");
        }

        [Fact]
        public void Edn_reads_by_bind_names_keeps_defaults_and_writes_back()
        {
            var parser = new EdnParser();
            var card = parser.Parse<Card>("{:card/rank 12, :card/suit :suit/spade :card/tags [\"a\" \"b \\\"q\\\"\"]} ; comment");
            AssertCard(card, "nobody");

            card.Owner = "ann";
            Assert.True(parser.TryObjectToEdn(card, out var edn));
            // TryObjectToEdn yields an Edn value tree whose map is keyed by keywords, with the
            // suit stored as a keyword rather than a string.
            Assert.Equal(Edn.Kw("suit", "spade"), ((Edn.EMap) edn).Item[Edn.Kw("card", "suit")]);
            var text = edn.ToString();
            // Printing and reparsing must give an equal tree, so ToString must produce readable
            // EDN.
            Assert.Equal(edn, Edn.Parse(text));
            AssertCard(parser.Parse<Card>(text), "ann");
        }

        [Fact]
        public void Malformed_input_is_reported_as_each_parser_reports_it()
        {
            var errors = new Lines();
            var json = new JsonParser {Logger = new Logger {Error = errors}};
            Assert.False(json.TryParse<Card>("{\"card/rank\": ", out var fromJson));
            Assert.Null(fromJson);
            Assert.Single(errors.Logged);

            var edn = new EdnParser();
            Assert.False(edn.TryParse<Card>("{:card/rank 12", out var fromEdn));
            Assert.Null(fromEdn);
            // Input that is well-formed EDN but has a string where Rank needs a long also makes
            // TryParse return false.
            Assert.False(edn.TryParse<Card>("{:card/rank \"twelve\"}", out _));
            // Parse, unlike TryParse, throws on unbalanced input.
            Assert.Throws<System.FormatException>(() => edn.Parse<Card>("[1 2"));
        }
    }
}
