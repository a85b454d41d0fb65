// Stand-in for Actipro's TextStream (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: a position in a document's text (taken when the stream is made) that walks
// the text token by token. Token is the token at Offset.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public class TextStream
    {
        private readonly string text;
        private readonly List<Token> tokens;
        private int offset;

        internal TextStream(string text, int offset)
        {
            this.text = text ?? string.Empty;
            tokens = Tokenize(this.text);
            this.offset = Math.Max(0, Math.Min(offset, this.text.Length));
        }

        public int Offset
        {
            get { return offset; }
        }

        public Token Token
        {
            get
            {
                int index = TokenIndexAt(offset);
                return index < 0 ? null : tokens[index];
            }
        }

        /// <summary>Moves to the start of the token holding Offset or, when Offset already is a
        /// token's start, to the start of the token before; false at the start of the text.</summary>
        public bool GoToPreviousToken()
        {
            if (offset == 0 || tokens.Count == 0)
                return false;
            int index = TokenIndexAt(Math.Min(offset, text.Length - 1));
            if (tokens[index].StartOffset == offset || offset == text.Length)
                index = TokenIndexAt(offset - 1);
            offset = tokens[index].StartOffset;
            return true;
        }

        /// <summary>The character at Offset, or 0 at the end of the text.</summary>
        public char PeekCharacter()
        {
            return offset < text.Length ? text[offset] : '\0';
        }

        /// <summary>The character before Offset, or 0 at the start of the text.</summary>
        public char PeekCharacterReverse()
        {
            return offset > 0 ? text[offset - 1] : '\0';
        }

        private int TokenIndexAt(int position)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (position < tokens[i].StartOffset + tokens[i].Length)
                    return i;
            }
            return tokens.Count - 1;
        }

        private static List<Token> Tokenize(string text)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                int start = i;
                char c = text[i];
                string key;
                if (char.IsWhiteSpace(c))
                {
                    while (i < text.Length && char.IsWhiteSpace(text[i]))
                        i++;
                    key = "WhitespaceToken";
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                        i++;
                    key = "NumberToken";
                }
                else if (IsWordCharacter(c))
                {
                    while (i < text.Length && IsWordCharacter(text[i]))
                        i++;
                    key = "IdentifierToken";
                }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (i < text.Length && text[i] != '\n')
                        i++;
                    key = "LineCommentToken";
                }
                else if (c == '\'')
                {
                    tokens.Add(new Token("StringStartToken", i, 1));
                    i++;
                    int contentStart = i;
                    while (i < text.Length && (text[i] != '\'' || (i + 1 < text.Length && text[i + 1] == '\'')))
                        i += text[i] == '\'' ? 2 : 1;
                    if (i > contentStart)
                        tokens.Add(new Token("StringDefaultToken", contentStart, i - contentStart));
                    if (i < text.Length)
                    {
                        tokens.Add(new Token("StringEndToken", i, 1));
                        i++;
                    }
                    continue;
                }
                else
                {
                    i++;
                    key = "OperatorToken";
                }
                tokens.Add(new Token(key, start, i - start));
            }
            return tokens;
        }

        private static bool IsWordCharacter(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@';
        }
    }
}
