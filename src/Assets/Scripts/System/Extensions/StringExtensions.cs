using SSStringUtils = Assets.Scripts.System.SSUtils.SSStringUtils;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    /// <summary>
    /// Extension methods para StringExtensions
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Verifica se uma string é igual a uma das que estão no array alvo.
        /// </summary>
        public static bool IsIn(this string s, params string[] strings)
        {
            // Compares with ==, so the match is ordinal and case-sensitive. An empty list gives
            // false, and a null s matches only a null entry.
            return strings.Any(part => part == s);
        }

        /// <summary>
        /// Converte uma string longa em um array de páginas, com a string original quebrada em partes de acordo
        /// com quantas linhas se quer por página, largura da página em pixels, o tamanho da fonte e se a mesma tem a tag bold habilitada.
        /// </summary>
        /// <param name="linesPerPage">Quantas linhas por página se deseja.</param>
        /// <param name="maxWidthInPixels">Largura total da página em pixels.</param>
        /// <param name="charWrapMaxLinePercentage">Porcentagem máxima endereçada à métrica alvo para o 
        /// maior elemento da quebra de página atual.</param>
        /// <param name="justifyText">Se o texto atual também deve ser justificado.</param>
        /// <param name="textMesh">Métrica alvo de medição para o tamanho visual da string.</param>
        public static string[] ToArrayOfPages(
            this string value,
            int linesPerPage,
            int maxWidthInPixels,
            float charWrapMaxLinePercentage,
            bool justifyText,
            TextMesh textMesh) =>
            SSStringUtils.ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels, charWrapMaxLinePercentage, justifyText, textMesh);

        /// <summary>
        /// Same as the full overload with justifyText fixed to false.
        /// </summary>
        public static string[] ToArrayOfPages(
            this string value,
            int linesPerPage,
            int maxWidthInPixels,
            float charWrapMaxLinePercentage,
            TextMesh textMesh) =>
            SSStringUtils.ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels, charWrapMaxLinePercentage, false, textMesh);

        /// <summary>
        /// Hands off to the four-argument TextToArrayOfPages, so the wrap percentage and
        /// justification are left to that overload.
        /// </summary>
        public static string[] ToArrayOfPages(
            this string value,
            int linesPerPage,
            int maxWidthInPixels,
            TextMesh textMesh) =>
            SSStringUtils.ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels, textMesh);

        /// <summary>
        /// Obtém o tamanho de uma string caso a mesma estivesse em uma <see cref="TextMesh"/>
        /// com as configurações do TextSizeWhenRenderedInTextMesh passado.
        /// </summary>
        /// <param name="ts">Configurações de renderização para a string.</param>
        /// <param name="tagStrippingLevel">Nível de remoção de tags para calcular o tamanho.</param>
        public static float SizeRenderedInTextMesh(
            this string value,
            SSStringUtils.TextSizeWhenRenderedInTextMesh ts,
            int tagStrippingLevel = 1)
        {
            // A null ts always throws, so callers must pass measurement settings.
            if (ts == null) throw new NotImplementedException("implementar o uso de null no ts. Ele deve simplesmente pegar os .length das strings se for null");
            // Level 0 measures the raw string, tags included. Level 1 (default) keeps only bold
            // tags and closes any left open, so bold can still affect the width. Level 2 strips
            // every tag.
            switch (tagStrippingLevel)
            {
                case 0: return ts.GetFullStringSize(value, false);
                case 1: return ts.GetFullStringSize(SSStringUtils.Strip.AllTagsButBoldAndCloseAnyOpenBoldTags(value), false);
                case 2: return ts.GetFullStringSize(SSStringUtils.Strip.AllTags(value), false);
                default: throw new NotImplementedException($"Tag stripping level must be 0, 1 or 2. " +
                                                            $"Passed value of {tagStrippingLevel} is invalid.");
            }
        }

        /// <summary>
        /// Obtém a quantidade de caracteres totais dessa string ignorando qualquer markup de tags usado na Unity ("foo<color=#FF0000></color>").
        /// Irá retornar o valor de 3 para essa string.
        /// </summary>
        public static int LengthIgnoringMarkup(this string value)
        {
            int visibleCharsCount = 0;
            int len = value.Length;
            // Empty input returns 0 here, before the zero-count check below that would throw.
            if (len == 0) return 0;

            bool thereIsATagOpen = false;
            bool previousCharIsEscape = false;
            char[] charsArray = value.ToCharArray();

            for (int i = 0; i < len; i++)
            {
                // A backslash right before '<' or '>' is an escape: the backslash is skipped and
                // the bracket counts as visible. "a\<b" gives 3. A backslash before any other char
                // counts as visible.
                if (charsArray[i] == '\\' && i + 1 < len)
                {
                    char nextChar = charsArray[i + 1];
                    if (nextChar == '<' || nextChar == '>')
                    {
                        previousCharIsEscape = true;
                        continue;
                    }
                    else
                    {
                        previousCharIsEscape = false;
                    }
                }

                // Unescaped brackets open or close a tag and are never counted. Chars between them
                // are hidden.
                if (charsArray[i] == '>' && !previousCharIsEscape)
                {
                    thereIsATagOpen = false;
                }
                else if (charsArray[i] == '<' && !previousCharIsEscape)
                {
                    thereIsATagOpen = true;
                }
                else if (!thereIsATagOpen) {
                    visibleCharsCount++;
                }

                // The escape flag is cleared after every char, so it only covers the one char that
                // follows.
                previousCharIsEscape = false;
            }

            // Throws when nothing was counted. That covers "<b></b>" and an unclosed '<' with
            // nothing visible before it, but not the empty string.
            if (visibleCharsCount == 0)
            {
                throw new Exception($"There is an open tag < but it was either never closed or the string contains nothing " +
                    $"but the tag. The error occurred next to the string {value}");
            }

            return visibleCharsCount;
        }
    }
}
