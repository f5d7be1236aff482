using Xunit;
public class SmokeTest { [Fact] public void Runs() { Assert.True(System.IO.File.Exists(System.IO.Path.Combine(System.AppContext.BaseDirectory, "dict", "index.noun"))); } }
