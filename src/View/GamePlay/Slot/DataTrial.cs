/*
 * Holds slot-game state in static fields shared by every reader of SlotData, a fixed table of 27
 * lines, and DataTrial records; each DataTrial pairs win amounts with line indexes as WinLine
 * objects and keeps the grid arrays it was given.
 */
namespace View.GamePlay.Slot
{
  public class SlotData {
    public enum STATE_GAME {
      NORMAL,
      TRIAL
    }
    public enum STATE_SLOT {
      NONE,
      SPIN,
      RESPONSE,
      RESULT,
      DETAIL,
      AUTO
    }
    public enum SATE_AUTO {
	  	NONE,
	  	AUTO
	  }
    public enum WIN_TYPE : byte {
      NORMAL = 0,
      BIGWIN = 1,
      MEGAWIN = 2,
      NOHU = 3
    }
	  
    /// <summary>
    /// Key k holds the base-3 digits of k-1, covering all 27 combinations of values 0 to 2: key 14
    /// gives 13 = 1·9+1·3+1, so {1,1,1}; key 1 is all zeros.
    /// </summary>
    public static System.Collections.Generic.Dictionary<byte, byte[]> Lines = new System.Collections.Generic.Dictionary<byte, byte[]>()
		{
			{1, new byte[3]},
			{2, new byte[] {0, 0, 1}},
			{3, new byte[] {0, 0, 2}},
			{4, new byte[] {0, 1, 0}},
			{5, new byte[] {0, 1, 1}},
			{6, new byte[] {0, 1, 2}},
			{7, new byte[] {0, 2, 0}},
			{8, new byte[] {0, 2, 1}},
			{9, new byte[] {0, 2, 2}},
			{10, new byte[] {1, 0, 0}},
			{11, new byte[] {1, 0, 1}},
			{12, new byte[] {1, 0, 2}},
			{13, new byte[] {1, 1, 0}},
			{14, new byte[] {1, 1, 1}},
			{15, new byte[] {1, 1, 2}},
			{16, new byte[] {1, 2, 0}},
			{17, new byte[] {1, 2, 1}},
			{18, new byte[] {1, 2, 2}},
			{19, new byte[] {2, 0, 0}},
			{20, new byte[] {2, 0, 1}},
			{21, new byte[] {2, 0, 2}},
			{22, new byte[] {2, 1, 0}},
			{23, new byte[] {2, 1, 1}},
			{24, new byte[] {2, 1, 2}},
			{25, new byte[] {2, 2, 0}},
			{26, new byte[] {2, 2, 1}},
			{27, new byte[] {2, 2, 2}}
		};
    /// <summary>
    /// These statics are mutable and shared, so a change here is seen by every reader.
    /// </summary>
    public static STATE_GAME state_game = STATE_GAME.NORMAL;
    public static SATE_AUTO state_auto = SATE_AUTO.NONE;
    public static STATE_SLOT state_slot = STATE_SLOT.NONE;

    public static bool isSpeedUp = false;

    public static int[] _BlindsGame = new int[] { 100, 1000, 10000 };

    /// <summary>
    /// Starts equal to the first entry of _BlindsGame.
    /// </summary>
    public static int BLIND = 100;
	  
    public static DataTrial[] dataTrials;
  }
	
	public class DataTrial
	{
    public byte wintype;
    public long totalmoney;
    public GameProtocol.SLT.WinLine[] winLine;
    public byte[][] result3x3;
    public byte[][] result2x3;

    /// <summary>
    /// wline and line are read pairwise by index, so line needs at least wline.Length entries or an
    /// IndexOutOfRangeException is thrown; the grid arrays are kept by reference, not copied.
    /// </summary>
    public DataTrial(byte wtype, long total, long[] wline, byte[] line, byte[][] rs3x3, byte[][] rs2x3)
    {
      wintype = wtype;
      totalmoney = total;
      winLine = new GameProtocol.SLT.WinLine[wline.Length];
      for (int i = 0; i < wline.Length; ++i)
      {
        var win = new GameProtocol.SLT.WinLine();
        win.Index = line[i];
        win.WinCash = wline[i];
        winLine[i] = win;
      }
      result3x3 = rs3x3;
      result2x3 = rs2x3;
    }
  }
}
