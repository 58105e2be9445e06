/*
 * Plain pair of an integer Id and a Name, set through the constructor or the properties.
 */
namespace MELDADEX.Central.Models {
  public class IdAndName {
    public IdAndName() {

    }

    public IdAndName(int id, string name) {
      Id = id;
      Name = name;
    }

    public int Id { get; set; }

    public string Name { get; set; }
  }
}
