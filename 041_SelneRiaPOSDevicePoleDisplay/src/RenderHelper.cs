using System;
using System.Linq;
using System.IO.Ports;

namespace SelneRia.POS.Device.PoleDisplay
{
    public class RenderHelper
    {
        #region Operational modules

        #region Alignment

        public enum Alignment
        {
            Left,
            Center,
            Right
        }
        
        /// <summary>
        /// Регулирует длину строки: добавляет нужное количество пробелов до или после текста в соответствии с выравниванием
        /// </summary>
        /// <param name="text">Строка</param>
        /// <param name="totalWidth">Итоговая длина строки</param>
        /// <param name="alignment">Форматирование</param>
        /// <returns></returns>
        public static string AlignString(string text, double totalWidth, Alignment alignment)
        {
            var alignStr = new System.Text.StringBuilder();

            // Text already at or over the width is returned unchanged, never truncated, and null
            // text throws here.
            if (text.Length >= totalWidth)
            {
                return text;
            }

            if (alignment == Alignment.Right)
            {
                return AlightRight(text, totalWidth);
            }

            if (alignment == Alignment.Center)
            {
                return AlignCenter(text, totalWidth);
            }

            return text.PadRight((int)totalWidth);
        }

        /// <summary>
        /// Выравнивает строку по правому краю: добавляет пробелы перед строкой до итоговой длины
        /// </summary>
        /// <param name="text">Строка</param>
        /// <param name="totalWidth">Итоговая длина строки</param>
        /// <returns></returns>
        public static string AlightRight(string text, double totalWidth)
        {
            // The cast drops any fraction: width 20.5 with text length 5 gives 15 spaces. If this
            // is called directly with text longer than the width, the count is negative and new
            // string throws.
            int differnce = (int)(totalWidth - text.Length);

            return new string(' ', differnce) + text;
        }

        /// <summary>
        /// Выравнивает строку по ценру: добавляет нужное количество пробелов перед и после строки до итоговой длины
        /// </summary>
        /// <param name="text">Строка</param>
        /// <param name="totalWidth">Итоговая длина строки</param>
        /// <returns></returns>
        public static string AlignCenter(string text, double totalWidth)
        {
            System.Text.StringBuilder alignStr = new System.Text.StringBuilder();
            int differnce = (int)(totalWidth - text.Length);

            // Если разница четная
            if (differnce % 2 == 0) 
            { 
                alignStr.Append(' ', differnce / 2);
                alignStr.Append(text);
                alignStr.Append(' ', differnce / 2);
            }
            else 
            { 
                // With an odd difference the extra space goes before the text. For 5 that is 3
                // spaces before and 2 after; both halves are whole numbers, so Convert never
                // rounds.
                alignStr.Append(' ', Convert.ToInt32((double)differnce / 2 + 0.5));
                alignStr.Append(text);
                alignStr.Append(' ', Convert.ToInt32((double)differnce / 2 - 0.5));
            }
            return alignStr.ToString();
        }

        #endregion

        #endregion
    }
}
