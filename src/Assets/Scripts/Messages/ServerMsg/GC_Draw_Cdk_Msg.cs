/// <summary>
/// Moves a status code, a code value and a list of item entries to and from the message stream.
/// cdkCode is read and written before the list although it is declared after it, and both methods
/// must keep that order.
/// </summary>
public class GC_Draw_Cdk_Msg {
	public int feedback ;
	public System.Collections.Generic.List<ShowItemInfo> itemList = new System.Collections.Generic.List<ShowItemInfo>();
	public int cdkCode ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_Draw_Cdk_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		cdkCode = reader.readInt();
		{
			int i;
			// This is the list count. Items are appended, so calling Read again on the same
			// instance keeps the older items.
			int _itemListCount = reader.readInt();
			for( i = 0; i < _itemListCount; i++ ) {
				ShowItemInfo value = new ShowItemInfo();
				value.Read( reader );
				itemList.Add( value );
			}
		}
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( cdkCode );
		{
			int i;
			int _itemListCount = itemList.Count;
			writer.writeInt( _itemListCount );
			for( i = 0; i < _itemListCount; i++ ) {
				itemList[i].Write( writer );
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
