/// <summary>
/// Moves a map id, a map level, a status code and a list of defense entries to and from the message
/// stream. The status code is declared after the list but travels before it, so Read and Write must
/// keep the order they share.
/// </summary>
public class GC_FinishAdvanced_Msg {
	public int mapid ;
	public int maplv ;
	public System.Collections.Generic.List<DefenseInfo> defenseInfoList = new System.Collections.Generic.List<DefenseInfo>();
	public int feedback ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_FinishAdvanced_Msg() {
	}

	public void Read( MsgReader reader ) {
		mapid = reader.readInt();
		maplv = reader.readInt();
		feedback = reader.readInt();
		{
			int i;
			// This is the count of DefenseInfo entries, each of which reads its own fields; a
			// count of zero yields an empty list.
			int _defenseInfoListCount = reader.readInt();
			for( i = 0; i < _defenseInfoListCount; i++ ) {
				DefenseInfo value = new DefenseInfo();
				value.Read( reader );
				defenseInfoList.Add( value );
			}
		}
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( mapid );
		writer.writeInt( maplv );
		writer.writeInt( feedback );
		{
			int i;
			int _defenseInfoListCount = defenseInfoList.Count;
			writer.writeInt( _defenseInfoListCount );
			for( i = 0; i < _defenseInfoListCount; i++ ) {
				defenseInfoList[i].Write( writer );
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
