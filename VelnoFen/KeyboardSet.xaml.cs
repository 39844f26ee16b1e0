/*
 * Captures keyboard shortcuts in a settings window. Each shortcut TextBox has a KeyDown handler
 * that calls the shared keyDown helper and then overwrites the box with the pressedKeyName field.
 * It also has a TextChanged handler that trims, keeps or clears the result. pressedKeyName is the
 * shared state between the helper and the handlers, so it must be read only after keyDown has run.
 * Every assignment to Text inside these handlers raises TextChanged again before the assignment
 * returns, so each write passes through the box's filter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;

namespace VelnoFen
{
    /// <summary>
    /// KeyboardSet.xaml 的交互逻辑
    /// </summary>
    public partial class KeyboardSet : System.Windows.Window
    {
        #region 获取快捷键

        /// <summary>
        /// Normalizes the guadanok box by testing its text against four ordered branches and
        /// stopping at the first match. Text that matches none is left as it is. Because the
        /// branches assign Text, the handler re-enters itself once per rewrite, and each rewrite
        /// lands on text no rewriting branch changes. For example, "D5" becomes "5", and on the
        /// next pass "5" falls through every branch.
        /// </summary>
        private void guadanok_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps two-character function-key text such as "F5" unchanged. The empty block stops
            // the trim branch below from cutting "F5" down to "5". Only one digit is tested, so
            // "F10" is three characters long and skips this branch. It also misses the length-2
            // trim and the symbol list, so it is kept as well. Lowercase "f5" fails the "F" test
            // and is trimmed to "5" below.
            if (guadanok.Text.Length == 2 && guadanok.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(guadanok.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (guadanok.Text == "Es" || guadanok.Text == "Ctr" || guadanok.Text == "Al")
            {
                // Clears these three exact strings, and the comparison is case-sensitive. Longer
                // text such as "Ctrl" does not match here. It ends in a letter but is four
                // characters long, so it also skips the trim branch and stays in the box.
                guadanok.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(guadanok.Text, "[0-9a-zA-Z]+$") && guadanok.Text.Length == 2)
            {
                // The pattern is not anchored at the start, so it only requires the text to end in
                // an ASCII letter or digit. With the length check, any two-character text whose
                // second character is alphanumeric is cut to that character. For example, "D5"
                // becomes "5", "Fa" becomes "a" because the function-key branch wanted a digit,
                // and "$a" becomes "a". Pairs ending in a symbol, like "1!", fail the pattern and
                // reach the symbol list.
                guadanok.Text = guadanok.Text.Substring(1, 1);
            }
            else if (guadanok.Text == ":" || guadanok.Text == "“" || guadanok.Text == "”" || guadanok.Text == "\"" || guadanok.Text == "<" || guadanok.Text == ">" || guadanok.Text == "！"
                  || guadanok.Text == "@" || guadanok.Text == "#" || guadanok.Text == "%" || guadanok.Text == "（" || guadanok.Text == "）" || guadanok.Text == "：" || guadanok.Text == "《"
                  || guadanok.Text == "》" || guadanok.Text == "？" || guadanok.Text == "?" || guadanok.Text == "|" || guadanok.Text == "{" || guadanok.Text == "}" || guadanok.Text == "1!" || guadanok.Text == "2@" || guadanok.Text == "3#"
                  || guadanok.Text == "￥" || guadanok.Text == "4$" || guadanok.Text == "5%" || guadanok.Text == "6^" || guadanok.Text == "……" || guadanok.Text == "&" || guadanok.Text == "(" || guadanok.Text == "0)" || guadanok.Text == "_"
                  || guadanok.Text == "——" || guadanok.Text == "=" || guadanok.Text == "~" || guadanok.Text == "`" || guadanok.Text == "·")
            {
                // Clears text that exactly equals one of the listed ASCII or full-width
                // punctuation marks, or one of the listed digit-and-symbol pairs such as "1!" or
                // "0)". Anything else is kept, for example "*", "+" or "7&". The resulting empty
                // text re-enters the handler and matches no branch.
                guadanok.Text = "";
            }
        }

        /// <summary>
        /// Handles a key press in this box. The shared keyDown helper runs first, and the box is
        /// then refilled from pressedKeyName, so the box shows what that helper produced rather than
        /// the typed character.
        /// </summary>
        private void huiyuankaread_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // This must run before the box is rewritten, because the lines below read
            // pressedKeyName after this call.
            keyDown(sender, e);

            // Clearing first makes the next assignment a change from empty text, so the filter
            // also runs on pressedKeyName when it equals the box's previous contents. The empty
            // pass itself matches no branch and leaves the box alone.
            huiyuankaread.Text = "";
            // TextChanged has already run by the time this assignment returns. The box can
            // therefore hold a trimmed or emptied value rather than pressedKeyName itself, for
            // example "5" after "D5".
            huiyuankaread.Text = pressedKeyName;
            // Uses the length after filtering, so the caret sits after whatever the filter kept,
            // or at 0 when the box was emptied.
            huiyuankaread.SelectionStart = huiyuankaread.Text.Length;
        }

        /// <summary>
        /// Applies the same four-branch filter as guadanok_TextChanged to huiyuankaread. It runs
        /// for both writes made by huiyuankaread_KeyDown and for any other change to the box. Keep
        /// the branch order: placing the trim branch before the function-key check would turn "F5"
        /// into "5".
        /// </summary>
        private void huiyuankaread_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (huiyuankaread.Text.Length == 2 && huiyuankaread.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(huiyuankaread.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (huiyuankaread.Text == "Es" || huiyuankaread.Text == "Ctr" || huiyuankaread.Text == "Al")
            {
                // Emptying the box here re-enters this handler with "", which no branch alters.
                huiyuankaread.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(huiyuankaread.Text, "[0-9a-zA-Z]+$") && huiyuankaread.Text.Length == 2)
            {
                // Keeps only the second character of a two-character value that ends in a letter
                // or digit, for example "a1" becomes "1".
                huiyuankaread.Text = huiyuankaread.Text.Substring(1, 1);
            }
            else if (huiyuankaread.Text == ":" || huiyuankaread.Text == "“" || huiyuankaread.Text == "”" || huiyuankaread.Text == "\"" || huiyuankaread.Text == "<" || huiyuankaread.Text == ">" || huiyuankaread.Text == "！"
                  || huiyuankaread.Text == "@" || huiyuankaread.Text == "#" || huiyuankaread.Text == "%" || huiyuankaread.Text == "（" || huiyuankaread.Text == "）" || huiyuankaread.Text == "：" || huiyuankaread.Text == "《"
                  || huiyuankaread.Text == "》" || huiyuankaread.Text == "？" || huiyuankaread.Text == "?" || huiyuankaread.Text == "|" || huiyuankaread.Text == "{" || huiyuankaread.Text == "}" || huiyuankaread.Text == "1!" || huiyuankaread.Text == "2@" || huiyuankaread.Text == "3#"
                  || huiyuankaread.Text == "￥" || huiyuankaread.Text == "4$" || huiyuankaread.Text == "5%" || huiyuankaread.Text == "6^" || huiyuankaread.Text == "……" || huiyuankaread.Text == "&" || huiyuankaread.Text == "(" || huiyuankaread.Text == "0)" || huiyuankaread.Text == "_"
                  || huiyuankaread.Text == "——" || huiyuankaread.Text == "=" || huiyuankaread.Text == "~" || huiyuankaread.Text == "`" || huiyuankaread.Text == "·")
            {
                // Pairs such as "1!" arrive here because their last character is not alphanumeric,
                // so the trim branch above skips them.
                huiyuankaread.Text = "";
            }
        }

        /// <summary>
        /// Same sequence as the other KeyDown handlers: the helper, then a clear, then a refill
        /// from pressedKeyName, then the caret to the end.
        /// </summary>
        private void huiyuankasearch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // pressedKeyName is read after this call, so the call must stay first.
            keyDown(sender, e);

            // Clearing and then assigning raises TextChanged twice, and only the second pass can
            // change the box.
            huiyuankasearch.Text = "";
            huiyuankasearch.Text = pressedKeyName;
            huiyuankasearch.SelectionStart = huiyuankasearch.Text.Length;
        }

        /// <summary>
        /// Applies the same ordered filter to huiyuankasearch. A one-character value such as "K"
        /// passes every branch untouched, because the trim branch needs a length of 2.
        /// </summary>
        private void huiyuankasearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (huiyuankasearch.Text.Length == 2 && huiyuankasearch.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(huiyuankasearch.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (huiyuankasearch.Text == "Es" || huiyuankasearch.Text == "Ctr" || huiyuankasearch.Text == "Al")
            {
                huiyuankasearch.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(huiyuankasearch.Text, "[0-9a-zA-Z]+$") && huiyuankasearch.Text.Length == 2)
            {
                // "F5" never reaches this line because the first branch catches it, but "Fx" does
                // and becomes "x".
                huiyuankasearch.Text = huiyuankasearch.Text.Substring(1, 1);
            }
            else if (huiyuankasearch.Text == ":" || huiyuankasearch.Text == "“" || huiyuankasearch.Text == "”" || huiyuankasearch.Text == "\"" || huiyuankasearch.Text == "<" || huiyuankasearch.Text == ">" || huiyuankasearch.Text == "！"
                  || huiyuankasearch.Text == "@" || huiyuankasearch.Text == "#" || huiyuankasearch.Text == "%" || huiyuankasearch.Text == "（" || huiyuankasearch.Text == "）" || huiyuankasearch.Text == "：" || huiyuankasearch.Text == "《"
                  || huiyuankasearch.Text == "》" || huiyuankasearch.Text == "？" || huiyuankasearch.Text == "?" || huiyuankasearch.Text == "|" || huiyuankasearch.Text == "{" || huiyuankasearch.Text == "}" || huiyuankasearch.Text == "1!" || huiyuankasearch.Text == "2@" || huiyuankasearch.Text == "3#"
                  || huiyuankasearch.Text == "￥" || huiyuankasearch.Text == "4$" || huiyuankasearch.Text == "5%" || huiyuankasearch.Text == "6^" || huiyuankasearch.Text == "……" || huiyuankasearch.Text == "&" || huiyuankasearch.Text == "(" || huiyuankasearch.Text == "0)" || huiyuankasearch.Text == "_"
                  || huiyuankasearch.Text == "——" || huiyuankasearch.Text == "=" || huiyuankasearch.Text == "~" || huiyuankasearch.Text == "`" || huiyuankasearch.Text == "·")
            {
                // A symbol pair that is not listed, such as "9(", is neither trimmed nor cleared
                // and stays in the box.
                huiyuankasearch.Text = "";
            }
        }

        /// <summary>
        /// The box is rewritten from pressedKeyName only after keyDown has run.
        /// </summary>
        private void huiyuankapay_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            // The clear guarantees that a following non-empty pressedKeyName is a real change, so
            // huiyuankapay_TextChanged runs on it.
            huiyuankapay.Text = "";
            huiyuankapay.Text = pressedKeyName;
            // Placed after the assignment so it measures the filtered text.
            huiyuankapay.SelectionStart = huiyuankapay.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to huiyuankapay. The digit test after "F" is a regex on a single
        /// character, so only ASCII 0 to 9 count and "F0" is kept as well.
        /// </summary>
        private void huiyuankapay_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (huiyuankapay.Text.Length == 2 && huiyuankapay.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(huiyuankapay.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (huiyuankapay.Text == "Es" || huiyuankapay.Text == "Ctr" || huiyuankapay.Text == "Al")
            {
                huiyuankapay.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(huiyuankapay.Text, "[0-9a-zA-Z]+$") && huiyuankapay.Text.Length == 2)
            {
                // For example, "Q7" becomes "7" and "Z" stays "Z", because a single character
                // fails the length check.
                huiyuankapay.Text = huiyuankapay.Text.Substring(1, 1);
            }
            else if (huiyuankapay.Text == ":" || huiyuankapay.Text == "“" || huiyuankapay.Text == "”" || huiyuankapay.Text == "\"" || huiyuankapay.Text == "<" || huiyuankapay.Text == ">" || huiyuankapay.Text == "！"
                  || huiyuankapay.Text == "@" || huiyuankapay.Text == "#" || huiyuankapay.Text == "%" || huiyuankapay.Text == "（" || huiyuankapay.Text == "）" || huiyuankapay.Text == "：" || huiyuankapay.Text == "《"
                  || huiyuankapay.Text == "》" || huiyuankapay.Text == "？" || huiyuankapay.Text == "?" || huiyuankapay.Text == "|" || huiyuankapay.Text == "{" || huiyuankapay.Text == "}" || huiyuankapay.Text == "1!" || huiyuankapay.Text == "2@" || huiyuankapay.Text == "3#"
                  || huiyuankapay.Text == "￥" || huiyuankapay.Text == "4$" || huiyuankapay.Text == "5%" || huiyuankapay.Text == "6^" || huiyuankapay.Text == "……" || huiyuankapay.Text == "&" || huiyuankapay.Text == "(" || huiyuankapay.Text == "0)" || huiyuankapay.Text == "_"
                  || huiyuankapay.Text == "——" || huiyuankapay.Text == "=" || huiyuankapay.Text == "~" || huiyuankapay.Text == "`" || huiyuankapay.Text == "·")
            {
                huiyuankapay.Text = "";
            }
        }

        /// <summary>
        /// The full System.Windows.Input name is needed because System.Windows.Forms, which this
        /// file also imports, defines its own KeyEventArgs.
        /// </summary>
        private void huiyuankaedit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Must run before the two writes below, which read pressedKeyName.
            keyDown(sender, e);

            huiyuankaedit.Text = "";
            huiyuankaedit.Text = pressedKeyName;
            huiyuankaedit.SelectionStart = huiyuankaedit.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to huiyuankaedit, and the symbol list here has the same entries
        /// as the other boxes.
        /// </summary>
        private void huiyuankaedit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (huiyuankaedit.Text.Length == 2 && huiyuankaedit.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(huiyuankaedit.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (huiyuankaedit.Text == "Es" || huiyuankaedit.Text == "Ctr" || huiyuankaedit.Text == "Al")
            {
                huiyuankaedit.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(huiyuankaedit.Text, "[0-9a-zA-Z]+$") && huiyuankaedit.Text.Length == 2)
            {
                // The shorter result re-enters this handler and then passes through, because its
                // length is 1.
                huiyuankaedit.Text = huiyuankaedit.Text.Substring(1, 1);
            }
            else if (huiyuankaedit.Text == ":" || huiyuankaedit.Text == "“" || huiyuankaedit.Text == "”" || huiyuankaedit.Text == "\"" || huiyuankaedit.Text == "<" || huiyuankaedit.Text == ">" || huiyuankaedit.Text == "！"
                  || huiyuankaedit.Text == "@" || huiyuankaedit.Text == "#" || huiyuankaedit.Text == "%" || huiyuankaedit.Text == "（" || huiyuankaedit.Text == "）" || huiyuankaedit.Text == "：" || huiyuankaedit.Text == "《" || huiyuankaedit.Text == "》"
                  || huiyuankaedit.Text == "？" || huiyuankaedit.Text == "?" || huiyuankaedit.Text == "|" || huiyuankaedit.Text == "{" || huiyuankaedit.Text == "}" || huiyuankaedit.Text == "1!" || huiyuankaedit.Text == "2@" || huiyuankaedit.Text == "3#" || huiyuankaedit.Text == "￥"
                  || huiyuankaedit.Text == "4$" || huiyuankaedit.Text == "5%" || huiyuankaedit.Text == "6^" || huiyuankaedit.Text == "……" || huiyuankaedit.Text == "&" || huiyuankaedit.Text == "(" || huiyuankaedit.Text == "0)" || huiyuankaedit.Text == "_" || huiyuankaedit.Text == "——" || huiyuankaedit.Text == "="
                  || huiyuankaedit.Text == "~" || huiyuankaedit.Text == "`" || huiyuankaedit.Text == "·")
            {
                huiyuankaedit.Text = "";
            }
        }

        /// <summary>
        /// The KeyDown sequence for huiyuankanew is the same as the others: the helper first, then
        /// the clear, the refill from pressedKeyName and the caret move.
        /// </summary>
        private void huiyuankanew_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            huiyuankanew.Text = "";
            huiyuankanew.Text = pressedKeyName;
            huiyuankanew.SelectionStart = huiyuankanew.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to huiyuankanew. Text of any length other than 2 is only ever
        /// cleared by an exact match with "Ctr" or a listed symbol.
        /// </summary>
        private void huiyuankanew_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (huiyuankanew.Text.Length == 2 && huiyuankanew.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(huiyuankanew.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (huiyuankanew.Text == "Es" || huiyuankanew.Text == "Ctr" || huiyuankanew.Text == "Al")
            {
                huiyuankanew.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(huiyuankanew.Text, "[0-9a-zA-Z]+$") && huiyuankanew.Text.Length == 2)
            {
                // For example, "@b" is trimmed to "b", because the pattern only looks at the final
                // character.
                huiyuankanew.Text = huiyuankanew.Text.Substring(1, 1);
            }
            else if (huiyuankanew.Text == ":" || huiyuankanew.Text == "“" || huiyuankanew.Text == "”" || huiyuankanew.Text == "\"" || huiyuankanew.Text == "<" || huiyuankanew.Text == ">" || huiyuankanew.Text == "！"
                  || huiyuankanew.Text == "@" || huiyuankanew.Text == "#" || huiyuankanew.Text == "%" || huiyuankanew.Text == "（" || huiyuankanew.Text == "）" || huiyuankanew.Text == "：" || huiyuankanew.Text == "《" || huiyuankanew.Text == "》"
                  || huiyuankanew.Text == "？" || huiyuankanew.Text == "?" || huiyuankanew.Text == "|" || huiyuankanew.Text == "{" || huiyuankanew.Text == "}" || huiyuankanew.Text == "1!" || huiyuankanew.Text == "2@" || huiyuankanew.Text == "3#" || huiyuankanew.Text == "￥"
                  || huiyuankanew.Text == "4$" || huiyuankanew.Text == "5%" || huiyuankanew.Text == "6^" || huiyuankanew.Text == "……" || huiyuankanew.Text == "&" || huiyuankanew.Text == "(" || huiyuankanew.Text == "0)" || huiyuankanew.Text == "_" || huiyuankanew.Text == "——" || huiyuankanew.Text == "="
                  || huiyuankanew.Text == "~" || huiyuankanew.Text == "`" || huiyuankanew.Text == "·")
            {
                huiyuankanew.Text = "";
            }
        }

        /// <summary>
        /// Captures the chajiaoyi shortcut, and its box shows the filtered pressedKeyName once the
        /// handler returns.
        /// </summary>
        private void chajiaoyi_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            chajiaoyi.Text = "";
            chajiaoyi.Text = pressedKeyName;
            chajiaoyi.SelectionStart = chajiaoyi.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to chajiaoyi. "Es" and "Al" are cleared only when they are the
        /// whole text, so "Esc" or "Alt" is kept.
        /// </summary>
        private void chajiaoyi_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (chajiaoyi.Text.Length == 2 && chajiaoyi.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(chajiaoyi.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (chajiaoyi.Text == "Es" || chajiaoyi.Text == "Ctr" || chajiaoyi.Text == "Al")
            {
                chajiaoyi.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(chajiaoyi.Text, "[0-9a-zA-Z]+$") && chajiaoyi.Text.Length == 2)
            {
                // For example, "?a" becomes "a" here rather than being cleared, since "?a" is not
                // in the symbol list below.
                chajiaoyi.Text = chajiaoyi.Text.Substring(1, 1);
            }
            else if (chajiaoyi.Text == ":" || chajiaoyi.Text == "“" || chajiaoyi.Text == "”" || chajiaoyi.Text == "\"" || chajiaoyi.Text == "<" || chajiaoyi.Text == ">" || chajiaoyi.Text == "！"
                  || chajiaoyi.Text == "@" || chajiaoyi.Text == "#" || chajiaoyi.Text == "%" || chajiaoyi.Text == "（" || chajiaoyi.Text == "）" || chajiaoyi.Text == "：" || chajiaoyi.Text == "《" || chajiaoyi.Text == "》" || chajiaoyi.Text == "？"
                  || chajiaoyi.Text == "?" || chajiaoyi.Text == "|" || chajiaoyi.Text == "{" || chajiaoyi.Text == "}" || chajiaoyi.Text == "1!" || chajiaoyi.Text == "2@" || chajiaoyi.Text == "3#" || chajiaoyi.Text == "￥" || chajiaoyi.Text == "4$" || chajiaoyi.Text == "5%"
                  || chajiaoyi.Text == "6^" || chajiaoyi.Text == "……" || chajiaoyi.Text == "&" || chajiaoyi.Text == "(" || chajiaoyi.Text == "0)" || chajiaoyi.Text == "_" || chajiaoyi.Text == "——" || chajiaoyi.Text == "=" || chajiaoyi.Text == "~" || chajiaoyi.Text == "`" || chajiaoyi.Text == "·")
            {
                chajiaoyi.Text = "";
            }
        }

        private void shujutongbu_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);
            // Unlike the other handlers there is no blank line, but the order is the same and
            // matters equally: the helper, then the clear, then the refill.
            shujutongbu.Text = "";
            shujutongbu.Text = pressedKeyName;
            shujutongbu.SelectionStart = shujutongbu.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to shujutongbu, and its branch order must match the other boxes
        /// to keep function keys intact.
        /// </summary>
        private void shujutongbu_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (shujutongbu.Text.Length == 2 && shujutongbu.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(shujutongbu.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (shujutongbu.Text == "Es" || shujutongbu.Text == "Ctr" || shujutongbu.Text == "Al")
            {
                shujutongbu.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(shujutongbu.Text, "[0-9a-zA-Z]+$") && shujutongbu.Text.Length == 2)
            {
                // A pair ending in a letter or digit is reduced even when the first character is a
                // symbol, for example "#1" becomes "1".
                shujutongbu.Text = shujutongbu.Text.Substring(1, 1);
            }
            else if (shujutongbu.Text == ":" || shujutongbu.Text == "“" || shujutongbu.Text == "”" || shujutongbu.Text == "\"" || shujutongbu.Text == "<" || shujutongbu.Text == ">" || shujutongbu.Text == "！"
                  || shujutongbu.Text == "@" || shujutongbu.Text == "#" || shujutongbu.Text == "%" || shujutongbu.Text == "（" || shujutongbu.Text == "）" || shujutongbu.Text == "：" || shujutongbu.Text == "《" || shujutongbu.Text == "》" || shujutongbu.Text == "？"
                  || shujutongbu.Text == "?" || shujutongbu.Text == "|" || shujutongbu.Text == "{" || shujutongbu.Text == "}" || shujutongbu.Text == "1!" || shujutongbu.Text == "2@" || shujutongbu.Text == "3#" || shujutongbu.Text == "￥" || shujutongbu.Text == "4$"
                  || shujutongbu.Text == "5%" || shujutongbu.Text == "6^" || shujutongbu.Text == "……" || shujutongbu.Text == "&" || shujutongbu.Text == "(" || shujutongbu.Text == "0)" || shujutongbu.Text == "_" || shujutongbu.Text == "——" || shujutongbu.Text == "="
                  || shujutongbu.Text == "~" || shujutongbu.Text == "`" || shujutongbu.Text == "·")
            {
                shujutongbu.Text = "";
            }
        }

        /// <summary>
        /// Captures the zhengdantuikuan shortcut. The caret is placed after the filtered text so
        /// further typing appends to it.
        /// </summary>
        private void zhengdantuikuan_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            zhengdantuikuan.Text = "";
            zhengdantuikuan.Text = pressedKeyName;
            zhengdantuikuan.SelectionStart = zhengdantuikuan.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to zhengdantuikuan. "F0" through "F9" are all kept by the first
        /// branch.
        /// </summary>
        private void zhengdantuikuan_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (zhengdantuikuan.Text.Length == 2 && zhengdantuikuan.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(zhengdantuikuan.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (zhengdantuikuan.Text == "Es" || zhengdantuikuan.Text == "Ctr" || zhengdantuikuan.Text == "Al")
            {
                zhengdantuikuan.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(zhengdantuikuan.Text, "[0-9a-zA-Z]+$") && zhengdantuikuan.Text.Length == 2)
            {
                // The emptied and trimmed results both re-enter this handler once and are left
                // unchanged.
                zhengdantuikuan.Text = zhengdantuikuan.Text.Substring(1, 1);
            }
            else if (zhengdantuikuan.Text == ":" || zhengdantuikuan.Text == "“" || zhengdantuikuan.Text == "”" || zhengdantuikuan.Text == "\"" || zhengdantuikuan.Text == "<" || zhengdantuikuan.Text == ">" || zhengdantuikuan.Text == "！"
                  || zhengdantuikuan.Text == "@" || zhengdantuikuan.Text == "#" || zhengdantuikuan.Text == "%" || zhengdantuikuan.Text == "（" || zhengdantuikuan.Text == "）" || zhengdantuikuan.Text == "：" || zhengdantuikuan.Text == "《" || zhengdantuikuan.Text == "》"
                  || zhengdantuikuan.Text == "？" || zhengdantuikuan.Text == "?" || zhengdantuikuan.Text == "|" || zhengdantuikuan.Text == "{" || zhengdantuikuan.Text == "}" || zhengdantuikuan.Text == "1!" || zhengdantuikuan.Text == "2@" || zhengdantuikuan.Text == "3#"
                  || zhengdantuikuan.Text == "￥" || zhengdantuikuan.Text == "4$" || zhengdantuikuan.Text == "5%" || zhengdantuikuan.Text == "6^" || zhengdantuikuan.Text == "……" || zhengdantuikuan.Text == "&" || zhengdantuikuan.Text == "(" || zhengdantuikuan.Text == "0)" || zhengdantuikuan.Text == "_"
                  || zhengdantuikuan.Text == "——" || zhengdantuikuan.Text == "=" || zhengdantuikuan.Text == "~" || zhengdantuikuan.Text == "`" || zhengdantuikuan.Text == "·")
            {
                zhengdantuikuan.Text = "";
            }
        }

        /// <summary>
        /// Captures the danpintuikuan shortcut. keyDown must precede the writes because they copy
        /// pressedKeyName.
        /// </summary>
        private void danpintuikuan_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            danpintuikuan.Text = "";
            danpintuikuan.Text = pressedKeyName;
            danpintuikuan.SelectionStart = danpintuikuan.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to danpintuikuan. Empty text skips every branch: length 0 fails
        /// the first test, and the pattern needs at least one alphanumeric character.
        /// </summary>
        private void danpintuikuan_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (danpintuikuan.Text.Length == 2 && danpintuikuan.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(danpintuikuan.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (danpintuikuan.Text == "Es" || danpintuikuan.Text == "Ctr" || danpintuikuan.Text == "Al")
            {
                danpintuikuan.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(danpintuikuan.Text, "[0-9a-zA-Z]+$") && danpintuikuan.Text.Length == 2)
            {
                danpintuikuan.Text = danpintuikuan.Text.Substring(1, 1);
            }
            else if (danpintuikuan.Text == ":" || danpintuikuan.Text == "“" || danpintuikuan.Text == "”" || danpintuikuan.Text == "\"" || danpintuikuan.Text == "<" || danpintuikuan.Text == ">" || danpintuikuan.Text == "！"
                  || danpintuikuan.Text == "@" || danpintuikuan.Text == "#" || danpintuikuan.Text == "%" || danpintuikuan.Text == "（" || danpintuikuan.Text == "）" || danpintuikuan.Text == "：" || danpintuikuan.Text == "《" || danpintuikuan.Text == "》"
                  || danpintuikuan.Text == "？" || danpintuikuan.Text == "?" || danpintuikuan.Text == "|" || danpintuikuan.Text == "{" || danpintuikuan.Text == "}" || danpintuikuan.Text == "1!" || danpintuikuan.Text == "2@" || danpintuikuan.Text == "3#"
                  || danpintuikuan.Text == "￥" || danpintuikuan.Text == "4$" || danpintuikuan.Text == "5%" || danpintuikuan.Text == "6^" || danpintuikuan.Text == "……" || danpintuikuan.Text == "&" || danpintuikuan.Text == "(" || danpintuikuan.Text == "0)" || danpintuikuan.Text == "_"
                  || danpintuikuan.Text == "——" || danpintuikuan.Text == "=" || danpintuikuan.Text == "~" || danpintuikuan.Text == "`" || danpintuikuan.Text == "·")
            {
                danpintuikuan.Text = "";
            }
        }

        /// <summary>
        /// Captures the shangpinxiaoshou shortcut using the same clear-then-refill sequence, so the
        /// filter sees the new value.
        /// </summary>
        private void shangpinxiaoshou_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            shangpinxiaoshou.Text = "";
            shangpinxiaoshou.Text = pressedKeyName;
            shangpinxiaoshou.SelectionStart = shangpinxiaoshou.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to shangpinxiaoshou. The branches are exclusive, so only the
        /// first match acts on each pass.
        /// </summary>
        private void shangpinxiaoshou_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (shangpinxiaoshou.Text.Length == 2 && shangpinxiaoshou.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(shangpinxiaoshou.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (shangpinxiaoshou.Text == "Es" || shangpinxiaoshou.Text == "Ctr" || shangpinxiaoshou.Text == "Al")
            {
                shangpinxiaoshou.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(shangpinxiaoshou.Text, "[0-9a-zA-Z]+$") && shangpinxiaoshou.Text.Length == 2)
            {
                // For example, "ab" becomes "b", while "AB1" is kept whole because its length is
                // 3.
                shangpinxiaoshou.Text = shangpinxiaoshou.Text.Substring(1, 1);
            }
            else if (shangpinxiaoshou.Text == ":" || shangpinxiaoshou.Text == "“" || shangpinxiaoshou.Text == "”" || shangpinxiaoshou.Text == "\"" || shangpinxiaoshou.Text == "<" || shangpinxiaoshou.Text == ">" || shangpinxiaoshou.Text == "！"
                  || shangpinxiaoshou.Text == "@" || shangpinxiaoshou.Text == "#" || shangpinxiaoshou.Text == "%" || shangpinxiaoshou.Text == "（" || shangpinxiaoshou.Text == "）" || shangpinxiaoshou.Text == "：" || shangpinxiaoshou.Text == "《"
                  || shangpinxiaoshou.Text == "》" || shangpinxiaoshou.Text == "？" || shangpinxiaoshou.Text == "?" || shangpinxiaoshou.Text == "|" || shangpinxiaoshou.Text == "{" || shangpinxiaoshou.Text == "}" || shangpinxiaoshou.Text == "1!" || shangpinxiaoshou.Text == "2@" || shangpinxiaoshou.Text == "3#"
                  || shangpinxiaoshou.Text == "￥" || shangpinxiaoshou.Text == "4$" || shangpinxiaoshou.Text == "5%" || shangpinxiaoshou.Text == "6^" || shangpinxiaoshou.Text == "……" || shangpinxiaoshou.Text == "&" || shangpinxiaoshou.Text == "(" || shangpinxiaoshou.Text == "0)" || shangpinxiaoshou.Text == "_"
                  || shangpinxiaoshou.Text == "——" || shangpinxiaoshou.Text == "=" || shangpinxiaoshou.Text == "~" || shangpinxiaoshou.Text == "`" || shangpinxiaoshou.Text == "·")
            {
                shangpinxiaoshou.Text = "";
            }
        }

        /// <summary>
        /// Captures the jiaoban shortcut, and the box ends up holding the filtered pressedKeyName.
        /// </summary>
        private void jiaoban_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            keyDown(sender, e);

            jiaoban.Text = "";
            jiaoban.Text = pressedKeyName;
            jiaoban.SelectionStart = jiaoban.Text.Length;
        }

        /// <summary>
        /// Applies the same filter to jiaoban, including the same exact-match symbol list as the
        /// other boxes.
        /// </summary>
        private void jiaoban_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (jiaoban.Text.Length == 2 && jiaoban.Text.Substring(0, 1) == "F" && System.Text.RegularExpressions.Regex.IsMatch(jiaoban.Text.Substring(1, 1), "[0-9]"))
            {
            }
            else if (jiaoban.Text == "Es" || jiaoban.Text == "Ctr" || jiaoban.Text == "Al")
            {
                jiaoban.Text = "";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(jiaoban.Text, "[0-9a-zA-Z]+$") && jiaoban.Text.Length == 2)
            {
                // The trimmed one-character text matches no branch when the handler runs again, so
                // trimming happens at most once.
                jiaoban.Text = jiaoban.Text.Substring(1, 1);
            }
            else if (jiaoban.Text == ":" || jiaoban.Text == "“" || jiaoban.Text == "”" || jiaoban.Text == "\"" || jiaoban.Text == "<" || jiaoban.Text == ">" || jiaoban.Text == "！"
                  || jiaoban.Text == "@" || jiaoban.Text == "#" || jiaoban.Text == "%" || jiaoban.Text == "（" || jiaoban.Text == "）" || jiaoban.Text == "：" || jiaoban.Text == "《" || jiaoban.Text == "》" || jiaoban.Text == "？"
                  || jiaoban.Text == "?" || jiaoban.Text == "|" || jiaoban.Text == "{" || jiaoban.Text == "}" || jiaoban.Text == "1!" || jiaoban.Text == "2@" || jiaoban.Text == "3#" || jiaoban.Text == "￥" || jiaoban.Text == "4$" || jiaoban.Text == "5%" || jiaoban.Text == "6^" || jiaoban.Text == "……"
                  || jiaoban.Text == "&" || jiaoban.Text == "(" || jiaoban.Text == "0)" || jiaoban.Text == "_" || jiaoban.Text == "——" || jiaoban.Text == "=" || jiaoban.Text == "~" || jiaoban.Text == "`" || jiaoban.Text == "·")
            {
                jiaoban.Text = "";
            }
        }

        /// <summary>
        /// Same KeyDown sequence: keyDown runs first, then the box is cleared and refilled from
        /// pressedKeyName, with the caret placed at the end.
        /// </summary>
        private void suoping_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Runs first, because the assignment two lines below copies pressedKeyName.
            keyDown(sender, e);

            // Writing "" first makes the next write a change, so any TextChanged handling on
            // suoping sees the new value.
            suoping.Text = "";
            suoping.Text = pressedKeyName;
            // Set after the assignment so the caret follows whatever text the box holds afterward.
            suoping.SelectionStart = suoping.Text.Length;
        }
        #endregion
    }
}
