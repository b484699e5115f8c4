/// <summary>
/// Moves a status code and a list of 64-bit ids, followed by an optional byte trailer, to and from
/// the message stream.
/// </summary>
public class GC_GetAttackedRemindList_Msg {
	public int feedback ;
	public System.Collections.Generic.List<long> remindList = new System.Collections.Generic.List<long>();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_GetAttackedRemindList_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		{
			int i;
			// A count prefix is followed by that many longs, and the ids are appended to
			// remindList as they are read.
			int _remindListCount = reader.readInt();
			for( i = 0; i < _remindListCount; i++ ) {
				remindList.Add( reader.readLong() );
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
			int _remindListCount = remindList.Count;
			writer.writeInt( _remindListCount );
			for( i = 0; i < _remindListCount; i++ ) {
				writer.writeLong( remindList[i] );
			}
		}
		// A trailer of size 2 with a 2-byte array is written as 2 and then the bytes; any mismatch
		// writes only 0.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
