/// <summary>
/// Moves a single status code plus an optional byte trailer to and from the message stream.
/// </summary>
public class GC_Gayfriend_Delete_Msg {
	public int feedback ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_Gayfriend_Delete_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		optionalSize = reader.readShort();
		// A size read as zero or negative consumes no further bytes.
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
