/// <summary>
/// Moves a status code, a liveness value and a list of item entries to and from the message stream.
/// Read and Write must keep one shared order, and that order puts liveness before the list even
/// though it is declared after it.
/// </summary>
public class GC_DailyTaskReceiveReward_Msg {
	public int feedback ;
	public System.Collections.Generic.List<ShowItemInfo> itemInfoList = new System.Collections.Generic.List<ShowItemInfo>();
	public int liveness ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_DailyTaskReceiveReward_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		liveness = reader.readInt();
		{
			int i;
			int _itemInfoListCount = reader.readInt();
			for( i = 0; i < _itemInfoListCount; i++ ) {
				ShowItemInfo value = new ShowItemInfo();
				value.Read( reader );
				itemInfoList.Add( value );
			}
		}
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( liveness );
		{
			int i;
			int _itemInfoListCount = itemInfoList.Count;
			writer.writeInt( _itemInfoListCount );
			for( i = 0; i < _itemInfoListCount; i++ ) {
				itemInfoList[i].Write( writer );
			}
		}
		// The trailer is written only when its size is positive and equals the array length. Size
		// 3 with 3 bytes writes 3 and then the bytes; size 3 with 2 bytes writes only 0.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
