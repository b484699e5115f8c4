/// <summary>
/// Moves a status code, a list of 64-bit ids and a list of GayfriendInfo entries to and from the
/// message stream, in the same order for Read and Write.
/// </summary>
public class GC_Gayfriend_Recommend_Msg {
	public int feedback ;
	public System.Collections.Generic.List<long> applyList = new System.Collections.Generic.List<long>();
	public System.Collections.Generic.List<GayfriendInfo> gayfriendList = new System.Collections.Generic.List<GayfriendInfo>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_Gayfriend_Recommend_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		{
			int i;
			// This is the count of ids, and each id is read inline with readLong. A count of zero
			// leaves applyList unchanged.
			int _applyListCount = reader.readInt();
			for( i = 0; i < _applyListCount; i++ ) {
				applyList.Add( reader.readLong() );
			}
		}
		{
			int i;
			// Entries are built fresh and appended, so applyList and gayfriendList keep any
			// earlier contents if Read runs twice.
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
			int _applyListCount = applyList.Count;
			writer.writeInt( _applyListCount );
			for( i = 0; i < _applyListCount; i++ ) {
				writer.writeLong( applyList[i] );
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
		// The trailer is written only when optionalSize is positive and matches
		// optionalData.Length.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
