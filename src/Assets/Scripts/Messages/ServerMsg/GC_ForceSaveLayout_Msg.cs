/// <summary>
/// Moves a status code and a list of reward item entries, followed by an optional byte trailer, to
/// and from the message stream.
/// </summary>
public class GC_ForceSaveLayout_Msg {
	public int feedback ;
	public System.Collections.Generic.List<ShowItemInfo> rewardList = new System.Collections.Generic.List<ShowItemInfo>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_ForceSaveLayout_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		{
			int i;
			// Entries are appended without clearing rewardList, so Read belongs on a freshly built
			// instance.
			int _rewardListCount = reader.readInt();
			for( i = 0; i < _rewardListCount; i++ ) {
				ShowItemInfo value = new ShowItemInfo();
				value.Read( reader );
				rewardList.Add( value );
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
			int _rewardListCount = rewardList.Count;
			writer.writeInt( _rewardListCount );
			for( i = 0; i < _rewardListCount; i++ ) {
				rewardList[i].Write( writer );
			}
		}
		// With optionalSize 4 but a 2-byte array, only a size of 0 is written and the bytes are
		// dropped.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
