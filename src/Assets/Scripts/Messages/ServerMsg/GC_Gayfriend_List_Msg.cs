/// <summary>
/// Moves a status code, a list of 64-bit ids and a list of GayfriendInfo entries to and from the
/// message stream. The id list comes before the entry list in the stream, and Read and Write must
/// keep that order.
/// </summary>
public class GC_Gayfriend_List_Msg {
	public int feedback ;
	public System.Collections.Generic.List<long> giveList = new System.Collections.Generic.List<long>();
	public System.Collections.Generic.List<GayfriendInfo> gayfriendList = new System.Collections.Generic.List<GayfriendInfo>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_Gayfriend_List_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		{
			int i;
			int _giveListCount = reader.readInt();
			for( i = 0; i < _giveListCount; i++ ) {
				// Ids are plain longs read inline, while each GayfriendInfo below reads its own
				// fields.
				giveList.Add( reader.readLong() );
			}
		}
		{
			int i;
			int _gayfriendListCount = reader.readInt();
			for( i = 0; i < _gayfriendListCount; i++ ) {
				GayfriendInfo value = new GayfriendInfo();
				value.Read( reader );
				gayfriendList.Add( value );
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
			// Counts are taken from the lists themselves, so both lists must be non-null before
			// Write runs.
			int _giveListCount = giveList.Count;
			writer.writeInt( _giveListCount );
			for( i = 0; i < _giveListCount; i++ ) {
				writer.writeLong( giveList[i] );
			}
		}
		{
			int i;
			int _gayfriendListCount = gayfriendList.Count;
			writer.writeInt( _gayfriendListCount );
			for( i = 0; i < _gayfriendListCount; i++ ) {
				gayfriendList[i].Write( writer );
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
