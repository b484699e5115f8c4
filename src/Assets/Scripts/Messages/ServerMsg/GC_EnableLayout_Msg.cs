/// <summary>
/// Moves a status code and an id, followed by an optional byte trailer, to and from the message
/// stream.
/// </summary>
public class GC_EnableLayout_Msg {
	public int feedback ;
	public int id ;
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_EnableLayout_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		id = reader.readInt();
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		writer.writeInt( id );
		// A trailer is written only when optionalSize is positive and equals optionalData.Length;
		// otherwise a size of 0 is written.
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
