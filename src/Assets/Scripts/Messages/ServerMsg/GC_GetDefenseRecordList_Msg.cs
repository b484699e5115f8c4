/// <summary>
/// Moves a status code and a list of defense record entries, followed by an optional byte trailer,
/// to and from the message stream.
/// </summary>
public class GC_GetDefenseRecordList_Msg {
	public int feedback ;
	public System.Collections.Generic.List<DefenseRecordInfo> defenseRecordInfoList = new System.Collections.Generic.List<DefenseRecordInfo>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_GetDefenseRecordList_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		{
			int i;
			int _defenseRecordInfoListCount = reader.readInt();
			for( i = 0; i < _defenseRecordInfoListCount; i++ ) {
				// Each DefenseRecordInfo reads its own fields, so this loop consumes that type's
				// layout once per counted entry.
				DefenseRecordInfo value = new DefenseRecordInfo();
				value.Read( reader );
				defenseRecordInfoList.Add( value );
			}
		}
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		{
			int i;
			// Write takes the count from the list, so the prefix always matches the number of
			// entries written.
			int _defenseRecordInfoListCount = defenseRecordInfoList.Count;
			writer.writeInt( _defenseRecordInfoListCount );
			for( i = 0; i < _defenseRecordInfoListCount; i++ ) {
				defenseRecordInfoList[i].Write( writer );
			}
		}
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
