/*
 * Simulates one slot spin locally. GenRell draws a 5-column, 3-row grid from a weighted symbol
 * pool. GetResult reads each requested payline through Lines, and GetStatus classifies the five
 * symbols on it. The pay tables then turn matches into cash, bonus draws, free spins or the
 * jackpot, and the total is graded by GetBigWinType and packed into an SLF2_Response. All tables
 * are instance fields of the single object handed out by GetInstance, so any change to them
 * affects every later spin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrareVo.Pokemon
{
    public class PokemonSpinDemo
    {
        private static PokemonSpinDemo instance;
        /// <summary>
        /// Creates the shared object on the first call and returns that same object afterwards.
        /// </summary>
        public static PokemonSpinDemo GetInstance()
        {
            if (instance == null)
            {
                instance = new PokemonSpinDemo();
            }
            return instance;
        }

        /// <summary>
        /// Weighted pool of 18 entries. Symbol 1 appears seven times, 5 four times, 4 three times,
        /// and 2, 3, 6 and 7 once each, so GenRell shows the common symbols more often.
        /// </summary>
        public readonly List<byte> Items = new List<byte>()
        {
            1, 1, 1, 1, 1, 1, 1,
            2,
            3,
            4, 4, 4,
            5, 5, 5, 5,
            6,
            7
        };
        public Dictionary<byte, byte[]> Lines = new Dictionary<byte, byte[]>()
        {
            { 1, new byte[]{1, 1, 1, 1, 1} },
            { 2, new byte[]{0, 0, 0, 0, 0} },
            { 3, new byte[]{2, 2, 2, 2, 2} },
            { 4, new byte[]{1, 1, 0, 1, 1} },
            { 5, new byte[]{1, 1, 2, 1, 1} },
            { 6, new byte[]{0, 0, 1, 0, 0} },
            { 7, new byte[]{2, 2, 1, 2, 2} },
            { 8, new byte[]{0, 2, 0, 2, 0} },
            { 9, new byte[]{2, 0, 2, 0, 2} },
            { 10, new byte[]{1, 0, 2, 0, 1} },
            { 11, new byte[]{2, 1, 0, 1, 2} },
            { 12, new byte[]{0, 1, 2, 1, 0} },
            { 13, new byte[]{1, 2, 1, 0, 1} },
            { 14, new byte[]{1, 0, 1, 2, 1} },
            { 15, new byte[]{2, 1, 1, 1, 2} },
            { 16, new byte[]{0, 1, 1, 1, 0} },
            { 17, new byte[]{1, 2, 2, 2, 1} },
            { 18, new byte[]{1, 0, 0, 0, 1} },
            { 19, new byte[]{2, 2, 1, 0, 0} },
            { 20, new byte[]{0, 0, 1, 2, 2} },
        };

        /// <summary>
        /// Maps symbol, then match count (3, 4 or 5), to a multiplier of the blind; symbol 4
        /// matched four times pays 20 × blind. Five of symbol 1, three or four of symbol 2, all of
        /// symbol 3, and three of symbol 7 go through other branches, so those entries are never
        /// read.
        /// </summary>
        public Dictionary<byte, Dictionary<int, int>> WinFactorItems = new Dictionary<byte, Dictionary<int, int>>()
        {
            { 1, new Dictionary<int, int>(){ {3, 5}, { 4, 30 }, { 5, 0 } } },
            { 2, new Dictionary<int, int>(){ {3, 10 }, { 4, 20 }, { 5, 8000 } } },
            { 3, new Dictionary<int, int>(){ {3, 1}, { 4, 5 }, { 5, 10 } } },
            { 4, new Dictionary<int, int>(){ {3, 4}, { 4, 20 }, { 5, 500 } } },
            { 5, new Dictionary<int, int>(){ {3, 3}, { 4, 15 }, { 5, 200 } } },
            { 6, new Dictionary<int, int>(){ {3, 2}, { 4, 10 }, { 5, 75 } } },
            { 7, new Dictionary<int, int>(){ {3, 0}, { 4, 6 }, { 5, 30 } } },
        };

        /// <summary>
        /// Pool for the symbol-2 bonus; each drawn value is multiplied by the blind.
        /// </summary>
        public int[] BonusFactors = new int[] { 1, 2, 5, 10, 20 };

        /// <summary>
        /// Each column shuffles the whole 18-entry pool by random Guid keys and keeps the first
        /// three. Positions in a column are therefore distinct pool entries, but the same symbol
        /// can still appear more than once, such as symbol 1 three times.
        /// </summary>
        public byte[][] GenRell()
        {
            var result = new byte[5][];
            for (byte i = 0; i < 5; i++)
            {
                result[i] = new List<byte>(Items.OrderBy(n => Guid.NewGuid())).Take(3).ToArray();
            }
            return result;
        }

        /// <summary>
        /// These values match the byte codes stored in BigwinType: GetBigWinType yields 0 to 2 and
        /// the jackpot branch sets 3.
        /// </summary>
        public enum EBigwin
        {
            NORMAL = 0,
            BIGWIN = 1,
            MEGA_WIN = 2,
            JACKPOT = 3
        }

        public GameProtocol.SLF.SLF2_Response GetResult(long blind, byte[] requesLines, long curJackpot)
        {
            var jackpotWin = curJackpot;
            var result = new Result
            {
                Bonus = new long[0]
            };
            // The bet counts every requested line, including numbers missing from Lines, which the
            // loop skips when scoring.
            var betCash = blind * requesLines.Length;

            // Highest symbol among five-of-a-kind lines, reported as IconBigwin; it stays 0 when
            // none occurs.
            var maxIcon = 0;
            var rell = this.GenRell();

            var bonus = new List<long>();
            foreach (var line in requesLines)
            {
                if (Lines.ContainsKey(line))
                {
                    var raw = Lines[line];
                    var icons = new byte[]
                    {
                        rell[0][raw[0]],
                        rell[1][raw[1]],
                        rell[2][raw[2]],
                        rell[3][raw[3]],
                        rell[4][raw[4]],
                    };
                    // winline is a struct copy, so a WinCash set below reaches the result only
                    // through the store into Wins.
                    var winline = GetStatus(icons, blind);
                    if (winline.Factor == 5)
                    {
                        if (maxIcon == 0 || maxIcon < winline.Icon)
                        {
                            maxIcon = winline.Icon;
                        }
                    }
                    if (winline.Factor > 0)
                    {
                        if (winline.Icon == 1)
                        {
                            // Five of symbol 1 pays the current jackpot, replacing the cash
                            // gathered so far rather than adding to it. The break ends the scan,
                            // so later lines are not scored and this line is not stored in Wins.
                            if (winline.Factor == 5)
                            {
                                result.BigwinType = 3;
                                winline.WinCash = jackpotWin;
                                result.WinCash = jackpotWin;
                                break;
                            }
                            else
                            {
                                winline.WinCash = WinFactorItems[winline.Icon][winline.Factor] * blind;
                            }
                        }
                        else if (winline.Icon == 2)
                        {
                            // Three of symbol 2 add two distinct shuffled BonusFactors, and four
                            // add all five in random order, each times the blind; five pays from
                            // the table. With a blind of 100, three might add 500 and 2000.
                            if (winline.Factor == 3)
                            {
                                bonus = bonus.Concat(new List<int>(BonusFactors.OrderBy(n => Guid.NewGuid())).Take(2).Select(c => (long)c * blind).ToArray()).ToList();
                            }
                            else if (winline.Factor == 4)
                            {
                                bonus = bonus.Concat(new List<int>(BonusFactors.OrderBy(n => Guid.NewGuid())).Take(5).Select(c => (long)c * blind).ToArray()).ToList();
                            }
                            else
                            {
                                winline.WinCash = WinFactorItems[winline.Icon][winline.Factor] * blind;
                            }
                        }
                        else if (winline.Icon == 3)
                        {
                            // Symbol 3 pays no cash; its match count (3 to 5) is added to the free
                            // spins instead.
                            result.FreeSpin += (byte)winline.Factor;
                        }
                        else
                        {
                            winline.WinCash = WinFactorItems[winline.Icon][winline.Factor] * blind;
                        }

                        // Every scored winning line is recorded, including bonus and free-spin
                        // lines whose WinCash stays 0.
                        result.Wins[line] = winline;
                        result.WinCash += winline.WinCash;
                    }
                }
            }
            result.Bonus = bonus.ToArray();
            // Bonus draws are added after the loop, so a jackpot total also includes bonuses from
            // lines scored before it.
            result.WinCash += result.Bonus.Sum();
            if (result.BigwinType != (byte)EBigwin.JACKPOT)
            {
                // A jackpot keeps type 3; any other spin is graded on its total win against the
                // whole bet.
                result.BigwinType = GetBigWinType(betCash, result.WinCash);
            }
            result.Machine = rell;
            var _lines = new List<GameProtocol.SLF.Slot5WinLine>();
            foreach (var line in result.Wins)
            {
                var _line = new GameProtocol.SLF.Slot5WinLine();
                _line.Index = line.Key;
                _line.WinCash = line.Value.WinCash;
                _line.Icon = line.Value.Icon;

                _lines.Add(_line);
            }
            var rps = new GameProtocol.SLF.SLF2_Response()
            {
                ErrorCode = 0,
                ErrorMsg = string.Empty,
                WinCash = result.WinCash,
                MainSlots = result.Machine,
                WinLines = _lines.ToArray(),
                Jackpot = result.Jackpot,
                Bonus = result.Bonus,
                BigType = result.BigwinType,
                FreeSpin = result.FreeSpin,
                IconBigwin = maxIcon,
            };
            return rps;
        }

        /// <summary>
        /// Collects one spin's totals before they are copied into the protocol response.
        /// </summary>
        public class Result
        {
            public long WinCash;
            public byte BigwinType;
            public byte[][] Machine;
            public long Jackpot;
            public long[] Bonus;
            public byte FreeSpin;

            /// <summary>
            /// Keyed by payline number, so a line number requested twice overwrites its own entry
            /// while its cash is added twice.
            /// </summary>
            public Dictionary<byte, Winline> Wins = new Dictionary<byte, Winline>();
        }

        /// <summary>
        /// Icon 0 with Factor 0 means no win.
        /// </summary>
        public struct Winline
        {
            public byte Icon;
            public long WinCash;
            public int Factor;
            public Winline(byte _icon, long _winCash, int _factor)
            {
                Icon = _icon;
                WinCash = _winCash;
                Factor = _factor;
            }
        }

        /// <summary>
        /// Groups the five symbols and takes a group of three or more; with five cells, at most one
        /// such group can exist. The symbols need not be adjacent, so 4,1,4,2,4 counts as three of
        /// symbol 4. Three of symbol 7 is returned as no win.
        /// </summary>
        private Winline GetStatus(byte[] line, long blind)
        {
            var matchs = line.GroupBy(c => c).Where(c => c.Count() >= 3);
            if (matchs.Count() > 0)
            {
                var match = matchs.First();
                var icon = match.First();
                var factor = match.Count();
                if (icon == 7 && factor == 3)
                {
                    return new Winline(0, 0, 0);
                }
                return new Winline(icon, 0, factor);
            }
            return new Winline(0, 0, 0);
        }

        /// <summary>
        /// Grades the integer ratio of total win to total bet: above 5 gives 2, above 2 gives 1.
        /// With a bet of 2000, a win of 12000 gives 6 and type 2, 6000 gives 3 and type 1, and 5999
        /// gives 2 and type 0. A zero bet makes the division throw, so at least one line must be
        /// requested.
        /// </summary>
        private byte GetBigWinType(long blind, long winCash)
        {
            var win = winCash / blind;
            if (win > 5)
            {
                return 2; //mwin
            }
            else if (win > 2)
            {
                return 1; //bwin
            }
            return 0;
        }
    }
}
