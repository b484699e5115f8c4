/// <summary>
/// Moves one battle record to and from the message stream. It carries a status code, the defended
/// map, attacker and defender blocks of ids, names, pictures and scores, gold, cup and stone
/// amounts, a time value, two counted lists and an optional byte trailer. Read and Write walk one
/// fixed order that does not follow the declaration order: crackList is declared near the top yet
/// travels after battleTime. Every field must stay at the same position in both methods, or each
/// later value is read from the wrong place.
/// </summary>
public class GC_GetDefenseRecordSolution_Msg {
	public int feedback ;
	public int defendMapid ;
	public string aidkitPos ;
	public System.Collections.Generic.List<int> crackList = new System.Collections.Generic.List<int>();
	public long attackUid ;
	public string attackUname ;
	public string attackPic ;
	public int attackMeowLv ;
	public int attackMeowSkin ;
	public int attackMeowStephurt ;
	public int attackCup ;
	public long defendUid ;
	public string defendName ;
	public string defendPic ;
	public int defendCup ;
	public int defendMapLV ;
	public int defendDoorLv ;
	public int defendGrowpGold ;
	public int canGold ;
	public int canGup ;
	public int winGold ;
	public int winCup ;
	public int loseGold ;
	public int loseCup ;
	public int attackExtraStone ;
	public int attackExtraStoneTimes ;
	public int crackDiamond ;
	public System.Collections.Generic.List<BattleLayoutInfo> battleLayoutInfoList = new System.Collections.Generic.List<BattleLayoutInfo>();
	public long battleTime ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_GetDefenseRecordSolution_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		defendMapid = reader.readInt();
		// String fields use readUTF here and writeUTF in Write, so text and numbers are
		// interleaved in the stream in exactly this sequence.
		aidkitPos = reader.readUTF();
		attackUid = reader.readLong();
		attackUname = reader.readUTF();
		attackPic = reader.readUTF();
		attackMeowLv = reader.readInt();
		attackMeowSkin = reader.readInt();
		attackMeowStephurt = reader.readInt();
		attackCup = reader.readInt();
		defendUid = reader.readLong();
		defendName = reader.readUTF();
		defendPic = reader.readUTF();
		defendCup = reader.readInt();
		defendMapLV = reader.readInt();
		defendDoorLv = reader.readInt();
		defendGrowpGold = reader.readInt();
		canGold = reader.readInt();
		canGup = reader.readInt();
		winGold = reader.readInt();
		winCup = reader.readInt();
		loseGold = reader.readInt();
		loseCup = reader.readInt();
		attackExtraStone = reader.readInt();
		attackExtraStoneTimes = reader.readInt();
		crackDiamond = reader.readInt();
		// battleTime is read as a long just before the two lists, which come after all the scalar
		// fields.
		battleTime = reader.readLong();
		{
			int i;
			// This is the count of integers for crackList. A count of zero or less adds nothing,
			// and values are appended to the existing list.
			int _crackListCount = reader.readInt();
			for( i = 0; i < _crackListCount; i++ ) {
				crackList.Add( reader.readInt() );
			}
		}
		{
			int i;
			int _battleLayoutInfoListCount = reader.readInt();
			// Each BattleLayoutInfo reads its own fields, so its layout sits between the list
			// count and the trailer.
			for( i = 0; i < _battleLayoutInfoListCount; i++ ) {
				BattleLayoutInfo value = new BattleLayoutInfo();
				value.Read( reader );
				battleLayoutInfoList.Add( value );
			}
		}
		// A size of zero or less reads no trailer bytes and leaves optionalData as it was.
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( defendMapid );
		writer.writeUTF( aidkitPos );
		writer.writeLong( attackUid );
		writer.writeUTF( attackUname );
		writer.writeUTF( attackPic );
		writer.writeInt( attackMeowLv );
		writer.writeInt( attackMeowSkin );
		writer.writeInt( attackMeowStephurt );
		writer.writeInt( attackCup );
		writer.writeLong( defendUid );
		writer.writeUTF( defendName );
		writer.writeUTF( defendPic );
		writer.writeInt( defendCup );
		writer.writeInt( defendMapLV );
		writer.writeInt( defendDoorLv );
		writer.writeInt( defendGrowpGold );
		writer.writeInt( canGold );
		writer.writeInt( canGup );
		writer.writeInt( winGold );
		writer.writeInt( winCup );
		writer.writeInt( loseGold );
		writer.writeInt( loseCup );
		writer.writeInt( attackExtraStone );
		writer.writeInt( attackExtraStoneTimes );
		writer.writeInt( crackDiamond );
		writer.writeLong( battleTime );
		{
			int i;
			int _crackListCount = crackList.Count;
			writer.writeInt( _crackListCount );
			for( i = 0; i < _crackListCount; i++ ) {
				writer.writeInt( crackList[i] );
			}
		}
		{
			int i;
			int _battleLayoutInfoListCount = battleLayoutInfoList.Count;
			writer.writeInt( _battleLayoutInfoListCount );
			for( i = 0; i < _battleLayoutInfoListCount; i++ ) {
				battleLayoutInfoList[i].Write( writer );
			}
		}
		// optionalSize 5 with a 5-byte array writes 5 and then those bytes; any other combination
		// writes 0 alone.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
